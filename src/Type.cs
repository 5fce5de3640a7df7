/// <summary>
/// Item categories; the comments give each member's implicit integer value, 0 through 7.
/// </summary>
public enum Type {
    Meat,		// 0
    Vegetable, 	// 1
    Combo,	 	// 2
    Others,		// 3
    Bugs,	 	// 4
    Candies,	// 5
    Bread, 		// 6
    Bad		 	// 7
};

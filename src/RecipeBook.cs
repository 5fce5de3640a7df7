/*
 * Lazily created singleton holding the parsed recipes and the names of completed and unlocked
 * recipes, with both name lists persisted. ParseRecipesCsv must run before anything reads recipes;
 * it builds the list and then unlocks recipes by best score. CheckUnlocked unlocks recipes whose
 * threshold is met or whose name was saved. It reports each one through justUnlocked and
 * unlockedNewRecipe, then saves the list.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

public class RecipeBook {
	
	private static RecipeBook instance = null;
    private List<Recipe> recipes;
	private List<string> completed;
    private List<string> unlocked;
    public List<Recipe> justUnlocked;

	public event VoidRecipe unlockedNewRecipe;

	private RecipeBook() {
		RefreshCompletedRecipes();
        unlocked = new List<string>(PlayerPrefsX.GetStringList(PlayerPrefsKey.UNLOCKED_RECIPES));
        justUnlocked = new List<Recipe>();
	}
	
	public static RecipeBook Instance {
		get {
			if (instance == null) {
				instance = new RecipeBook();
			}
			return instance;
		}
	}

   
    public void CheckUnlocked(int maxScore) {
        for (int i=0; i<recipes.Count; i++) {
            if (recipes[i].locked) {
                // Example: with unlockScore 500, a maxScore of 600 unlocks the recipe. A maxScore
                // of 400 leaves it locked unless its name was saved earlier.
                if (recipes[i].unlockScore <= maxScore || unlocked.Contains(recipes[i].Name)) {
                    recipes[i].locked = false;
                    unlocked.Add(recipes[i].Name);
                    justUnlocked.Add(recipes[i]);
					if (unlockedNewRecipe != null) {
						unlockedNewRecipe(recipes[i]);						                
					}
                }
            }
        }
        SaveBehaviour.instance.SaveStringList(PlayerPrefsKey.UNLOCKED_RECIPES, unlocked.ToArray());
    }

    public void Reset() {
        unlocked.Clear();
        justUnlocked.Clear();
        for (int i=0; i<recipes.Count; i++) {
            recipes[i].locked = true;
        }
        // A score of 0 unlocks only recipes with an unlockScore of 0 or less.
        CheckUnlocked(0);
    }

	public void RefreshCompletedRecipes() {
		RefreshCompletedRecipes(new List<string>(PlayerPrefsX.GetStringList(PlayerPrefsKey.COMPLETED_RECIPES)));
	}
	
	public void RefreshCompletedRecipes(List<string> newCompletedRecipes) {
		completed = newCompletedRecipes;
	}

    public void ParseRecipesCsv(string recipeText) {
        string[] filelines = recipeText.Split('\n');
        recipes = new List<Recipe>();
        for (int i=0; i<filelines.Length; i++) {
            if (string.Empty.Equals(filelines[i]))
                continue;
            string[] lineArgs = filelines[i].Split(',');
			// Rows whose first column is the word Recipe are skipped.
			if (lineArgs[0] != "Recipe") {
	            Recipe r = new Recipe();
	            r.Name = lineArgs[0];
	            r.model = Resources.Load("Prefabs/Feedback/" + lineArgs[1], typeof(GameObject)) as GameObject;
	            r.unlockScore = Int32.Parse(lineArgs[2]);
	            r.score = Int32.Parse(lineArgs[3]);
	            r.or = lineArgs[4] == "OR";
				r.locked = !unlocked.Contains(r.Name);
				r.difficulty = Int32.Parse(lineArgs[5]);

	            // Columns 0 to 5 are fixed, and item names start at column 6. A row with 8 columns
	            // fills itemNames[0] and [1], and the rest are padded empty. Fewer than 6 columns,
	            // or more items than MAX_ITEM_COUNT, throws.
	            int argCount = lineArgs.Length;
	            string[] itemNames = new string[Recipe.MAX_ITEM_COUNT];
	            int j = 0;
				for (; j != argCount - 6; j++) {
	                itemNames[j] = lineArgs[6+j];
	            }
				for (; j < Recipe.MAX_ITEM_COUNT; j++) {
					itemNames[j] = string.Empty;
				}
				r.itemNames = itemNames;
                recipes.Add(r);
            }
        }
        CheckUnlocked(Score.GetBest());
        // Cleared so recipes unlocked during parsing are not reported as new.
        justUnlocked.Clear();
    }

	public void CheckCompletedRecipe(string recipeName) {		
		if (recipeName.Equals(Recipe.NULL_RECIPE_NAME)) {
			return;
		}
		// Only a name's first completion is saved and tracked.
		if (!completed.Contains(recipeName)) {
			completed.Add(recipeName);
			SaveBehaviour.instance.SaveStringList(PlayerPrefsKey.COMPLETED_RECIPES, completed.ToArray());

			AchievementTracker.TrackMakeAllRecipes( recipeName );
		}
	}

    public string GetLastUnlockedName() {
        if (unlocked.Count > 0) {
            return unlocked[unlocked.Count-1];
        }
        return null;
    }
	
	#region Properties
	
	public List<Recipe> Recipes {
		get { return recipes; }
	}

    public int Count {
		get { return recipes.Count; }
	}
	
	public int CompletedCount { 
		get { return completed.Count; }
	}
	
	/// <summary>
	/// Compares counts only, not names.
	/// </summary>
	public bool CompletedAll {
		get { return completed.Count == recipes.Count; }
	}
	
	#endregion
}

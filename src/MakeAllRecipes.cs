/// <summary>
/// Achievement that keeps the highest count reported so far; a lower or equal count leaves it
/// unchanged.
/// </summary>
public class MakeAllRecipes : Achievement
{
	public MakeAllRecipes( AchievementDefinition def, float completionPercentage ) : base( def, completionPercentage ) {}
	
	public override void Track( int count, string target, out bool changed )
	{
		if( count > this.count )
		{
			changed = true;
			this.count = count;
		}
		else
		{
			changed = false;
		}
	}
}

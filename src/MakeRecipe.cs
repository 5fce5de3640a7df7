/// <summary>
/// Achievement completed when the tracked target equals its definition id exactly; the count is
/// ignored, and other targets change nothing.
/// </summary>
public class MakeRecipe : Achievement
{
	public MakeRecipe( AchievementDefinition def, float completionPercentage ) : base( def, completionPercentage ) {}

	public override void Track(int count, string target, out bool changed)
	{
		if( definition.id.Equals( target ) )
		{
			changed = true;
			Complete();
		}
		else
		{
			changed = false;
		}
	}
}

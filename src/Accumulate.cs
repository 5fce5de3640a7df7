/// <summary>
/// Achievement that adds every tracked count to its total, always reports a change, and ignores the
/// target.
/// </summary>
public class Accumulate : Achievement
{
	public Accumulate( AchievementDefinition def, float completionPercentage ) : base( def, completionPercentage ) {}
	
	public override void Track( int count, string target, out bool changed )
	{
		changed = true;
		this.count += count;
	}
}

/*
 * Tracks progress toward one achievement as a whole count measured against the definition's
 * target, with Progress converting between that count and a percentage. The constructor takes a
 * saved percentage and turns it back into a count through the Progress setter. Create picks the
 * subclass from the definition's action. CompleteBurgerInRow completes only when the reported
 * count equals the target exactly.
 */
using UnityEngine;

public abstract class Achievement
{
	public AchievementDefinition definition;
	public int count;
	
	public abstract void Track(int count, string target, out bool changed);
	
	public Achievement(AchievementDefinition def, float completionPercentage) 
	{
		definition = def;
		Progress = completionPercentage;
	}
	
	protected int PercentageToCount(float percentage)
	{
		// Rounds to the nearest whole count. For example, a target of 20 at 33.3 percent gives
		// 6.66, which becomes 7.
		return Mathf.RoundToInt(definition.targetCount * (percentage / 100.0f));
	}
	
	public void Complete()
	{
		count = definition.targetCount;
	}
	
	public float Progress
	{
		get
		{
			// The count is cast to float so the division does not truncate. A targetCount of zero
			// gives Infinity, or NaN when the count is also zero.
			return (float)count / definition.targetCount * 100.0f;
		}
		set
		{
			count = PercentageToCount(value);
		}
	}
	
	public override string ToString()
	{
		return "Achievement " + definition.id + ";action = " + definition.action.ToString() 
			+ ";count/total = " + count + "/" + definition.targetCount 
			+ ";progress = " + Progress;
	}
	
	public bool Completed
	{
		get { return Progress >= 100.0f; }
	}

	public static Achievement Create(AchievementDefinition def, float percentage)
	{
		switch (def.action)
		{
			case Achievement.Action.COMPLETE_BURGER_IN_ROW:
				return new CompleteBurgerInRow(def, percentage);
			case Achievement.Action.MAKE_RECIPE:
				return new MakeRecipe(def, percentage);
			// SCORE and COMPLETE_BURGER share the same Accumulate tracker.
			case Achievement.Action.SCORE:
			case Achievement.Action.COMPLETE_BURGER:
				return new Accumulate(def, percentage);
			case Achievement.Action.MAKE_ALL_RECIPES:
				return new MakeAllRecipes(def, percentage);
			default:
				// An unknown action logs an error and returns null, so callers get no tracker.
				Debug.LogError("Achievement::Create(): no achievement for action " + def.action.ToString());
				return null;
		}
	}
	
	public enum Action 
	{
		COMPLETE_BURGER_IN_ROW,
		MAKE_RECIPE,
		SCORE,
		COMPLETE_BURGER,
		MAKE_ALL_RECIPES
	}
}

public class CompleteBurgerInRow : Achievement
{
	public CompleteBurgerInRow(AchievementDefinition def, float completionPercentage) : base(def, completionPercentage) {}
	
	public override void Track(int newCount, string target, out bool changed)
	{
		// Equality only: a reported count that jumps past the target never completes the
		// achievement.
		if (definition.targetCount == newCount)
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

/*
 * Routes game events to the achievements passed to Initialize, which files them by action in a
 * dictionary of linked lists. The public Track wrappers forward an event with its count and target
 * to the private Track. It updates each achievement for that action, records changed ones, and
 * removes completed ones with a banner. An action whose list empties is dropped, so later events
 * for it do nothing.
 */
using UnityEngine;
using System.Collections.Generic;

public static class AchievementTracker
{
	static Dictionary<Achievement.Action, LinkedList<Achievement>> achievementsByAction = new Dictionary<Achievement.Action, LinkedList<Achievement>>();

	/// <summary>
	/// Not cleared in this class, so it accumulates across calls; the Contains check keeps each
	/// achievement in it at most once.
	/// </summary>
	public static List<Achievement> changedAchievements = new List<Achievement>();

	/// <summary>
	/// Completed achievements are buffered here and removed after the loop, because removing from a
	/// LinkedList while enumerating it would invalidate the enumerator.
	/// </summary>
	static List<Achievement> toRemove = new List<Achievement>();
	
	public static void Initialize( LinkedList<Achievement> unfulfilledAchievements )
	{
		// Each call adds another handler to restarted.
		Game.GetInstance().restarted += GameRestartReset;
		foreach( Achievement a in unfulfilledAchievements )
		{
			LinkedList<Achievement> achievementsForAction = null;
			achievementsByAction.TryGetValue( a.definition.action, out achievementsForAction );
			if( achievementsForAction == null )
			{
				achievementsForAction = new LinkedList<Achievement>();
				achievementsByAction.Add( a.definition.action, achievementsForAction );
			}

			bool updatedValues = false;
			foreach( Achievement d in achievementsForAction )
			{
				// Reference comparison: an entry is a duplicate only when it shares the same
				// definition object, and it then takes the new count instead of being added.
				if( d.definition == a.definition )
				{
					updatedValues = true;
					d.count = a.count;
					break;
				}
			}

			if( !updatedValues )
			{
				achievementsForAction.AddFirst( a );
			}
		}
	}

	public static void TrackBurgerCompletedInRow( int burgerCount )
	{
		Track( Achievement.Action.COMPLETE_BURGER_IN_ROW, burgerCount, string.Empty );
	}

	public static void TrackMakeRecipe( string recipeName )
	{
		Track( Achievement.Action.MAKE_RECIPE, 1, recipeName );
	}

	public static void TrackScore( int score )
	{
		Track( Achievement.Action.SCORE, score, string.Empty );
	}

	public static void TrackBurgerCompleted( int burgerCount )
	{
		// burgerCount is ignored; every call tracks exactly one burger.
		Track( Achievement.Action.COMPLETE_BURGER, 1, string.Empty );
	}

	public static void TrackMakeAllRecipes( string recipeName )
	{
		// Passes the running number of completed recipes, not one, so MakeAllRecipes can keep the
		// largest value seen.
		Track( Achievement.Action.MAKE_ALL_RECIPES, RecipeBook.Instance.CompletedCount, recipeName );
	}

	static void Track( Achievement.Action action, int count, string target )
	{
		LinkedList<Achievement> achievementsForAction = null;
		achievementsByAction.TryGetValue( action, out achievementsForAction );
		if( achievementsForAction == null )
			return;

		foreach( Achievement a in achievementsForAction )
		{
			bool changed = false;
			a.Track( count, target, out changed );
			if( changed && !changedAchievements.Contains( a ) )
				changedAchievements.Add( a );

			if( a.Completed )
				toRemove.Add( a );
		}
		
		for( int i = 0; i < toRemove.Count; i++ )
		{
			Achievement aToRemove = toRemove[ i ];
			RemoveCompletedAchievement( aToRemove );
			GameCenter.ShowAchievementCompletedBanner( aToRemove );
		}
		toRemove.Clear();
	}

	public static void RemoveCompletedAchievement( Achievement completedAchievement )
	{
		LinkedList<Achievement> achievementsForAction = null;
		achievementsByAction.TryGetValue( completedAchievement.definition.action, out achievementsForAction );
		if( achievementsForAction == null )
			return;
		
		achievementsForAction.Remove( completedAchievement );
		if( achievementsForAction.Count == 0 )
			achievementsByAction.Remove( completedAchievement.definition.action );
	}

	public static void GameRestartReset()
	{
	}

	public static LinkedList<Achievement> GetAchievements( Achievement.Action action )
	{
		LinkedList<Achievement> achievementsForAction = null;
		achievementsByAction.TryGetValue( action, out achievementsForAction );
		return achievementsForAction;
	}
}

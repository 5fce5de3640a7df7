/*
 * Keeps the best score and best burger count in memory, loaded from PlayerPrefs by
 * LocalInitialize. An event is raised only when a value rises.
 */
using UnityEngine;

public static class Score
{
	private static int best;
	private static int bestBurgerCount;

	public static event VoidInt bestIncremented;
	public static event VoidInt bestBurgerCountIncremented;

	public static void LocalInitialize()
	{
		best = PlayerPrefs.GetInt(PlayerPrefsKey.BEST_SCORE, 0);
		bestBurgerCount = PlayerPrefs.GetInt(PlayerPrefsKey.BEST_HAMBURGUER_SCORE, 0);
	}

	public static int GetBest()
	{
		return best;
	}

	public static int GetBestBurgerCount()
	{
		return bestBurgerCount;
	}

	/// <summary>
	/// Only a higher count is kept and reported. With a best of 40, 35 changes nothing, while 50
	/// stores 50 and raises the event with 50.
	/// </summary>
	public static void SetBestBurgerCount(int newCount)
	{
		if (bestBurgerCount < newCount)
		{
			bestBurgerCount = newCount;
			if (bestBurgerCountIncremented != null)
			{
				bestBurgerCountIncremented(bestBurgerCount);
			}
		}		
	}

	public static void SetBest(int newBest)
	{
		if (best < newBest)
		{
			best = newBest;
			if (bestIncremented != null)
			{
				bestIncremented(best);
			}
		}
	}

	/// <summary>
	/// Zeroes both values without raising either event. Stored prefs are cleared separately.
	/// </summary>
	public static void Reset()
	{
		best = bestBurgerCount = 0;
	}
}

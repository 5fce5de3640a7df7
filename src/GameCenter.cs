/*
 * Static hook called with each achievement as tracking completes it.
 */
using UnityEngine;

public class GameCenter : MonoBehaviour 
{
	public static void ShowAchievementCompletedBanner( Achievement a )
	{
	}
}

/*
 * Short PlayerPrefs key names for locale, sound, best scores and recipe lists. Score reads the
 * best-score keys.
 */
using UnityEngine;

public static class PlayerPrefsKey
{
	public static string LOCALE = "L";
	public static string LOCALE_CHOOSE_TIME = "LT";

	public static string SOUND = "S";

	public static string BEST_SCORE = "BS";

	public static string BEST_HAMBURGUER_SCORE = "BHS";

	public static string UNLOCKED_RECIPES = "UR";

	public static string COMPLETED_RECIPES = "CR";
}

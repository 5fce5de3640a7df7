/*
 * Holds the int keys for localized strings as static fields, each hashed from its literal when the
 * class is first used. Callers pass a field to MelberexLocale.GetString, which is assigned only
 * after a locale load finishes. Reading a key early is fine, but resolving it is not. By name, the
 * fields fall into runs: interface labels, score lines, combo ranks, single-word labels, help
 * text, language codes, tutorial lines, and name_ and des_ pairs.
 */
using UnityEngine;

/// <summary>
/// Integer keys for localized strings. MelberexLocale.GetString takes these ints, so each literal
/// must match its key in the locale text exactly, including case. Animator.StringToHash gives the
/// same int for the same string on every run, but nothing here checks that two keys hash apart.
/// </summary>
public class LocaleIds
{
	/// <summary>
	/// Every field is static but not readonly, so an assignment anywhere would change the key seen
	/// by all later readers. Only the string literal decides the value, never the field name.
	/// </summary>
	public static int appTitle = Animator.StringToHash( "appTitle" );

    public static int xcounter = Animator.StringToHash( "xcounter" );

    /// <summary>
    /// Worked example: renaming the field items_score to itemsScore leaves its int unchanged.
    /// Editing the literal to Items_score yields a different int that no longer finds the same
    /// locale entry.
    /// </summary>
    public static int items_score = Animator.StringToHash( "items_score" );

    public static int burgers_score = Animator.StringToHash( "burgers_score" );

    public static int recipes_score = Animator.StringToHash( "recipes_score" );

    public static int combos_score = Animator.StringToHash( "combos_score" );

    public static int total_score = Animator.StringToHash( "total_score" );

    public static int best_score = Animator.StringToHash( "best_score" );

    public static int gameOver = Animator.StringToHash( "gameOver" );

    public static int play = Animator.StringToHash( "play" );

    public static int bonusTime = Animator.StringToHash( "bonusTime" );

    public static int recipeBonus = Animator.StringToHash( "recipeBonus" );
    
    /// <summary>
    /// Five numbered rank keys exist, so a rank number outside 1 to 5 has no field here.
    /// </summary>
    public static int comboRank1 = Animator.StringToHash( "comboRank1" );
    public static int comboRank2 = Animator.StringToHash( "comboRank2" );
    public static int comboRank3 = Animator.StringToHash( "comboRank3" );
    public static int comboRank4 = Animator.StringToHash( "comboRank4" );
    public static int comboRank5 = Animator.StringToHash( "comboRank5" );

    public static int pause = Animator.StringToHash( "pause" );

    public static int recipes = Animator.StringToHash( "recipes" );

    public static int and_recipe = Animator.StringToHash( "and_recipe" );

    public static int or_recipe = Animator.StringToHash( "or_recipe" );

    /// <summary>
    /// recipe_score differs from recipes_score by one letter, yet the two hashes are unrelated ints
    /// that point at separate entries.
    /// </summary>
    public static int recipe_score = Animator.StringToHash( "recipe_score" );

    public static int recipe_unlock_score = Animator.StringToHash( "recipe_unlock_score" );

    public static int locked = Animator.StringToHash( "locked" );

    public static int unlocked = Animator.StringToHash( "unlocked" );

    public static int burger = Animator.StringToHash( "burger" );

    public static int brown_burger = Animator.StringToHash( "brown_burger" );

    public static int green_burger = Animator.StringToHash( "green_burger" );

    /// <summary>
    /// BTL is hashed exactly as written; btl is a different string and would hash separately.
    /// </summary>
    public static int BTL = Animator.StringToHash( "BTL" );

    public static int winged_burger = Animator.StringToHash( "winged_burger" );

    public static int extra_cheese_burger = Animator.StringToHash( "extra_cheese_burger" );

    public static int chicken_and_eggs = Animator.StringToHash( "chicken_and_eggs" );

    public static int sweet_burger = Animator.StringToHash( "sweet_burger" );

    public static int buggy_burger = Animator.StringToHash( "buggy_burger" );

    public static int veggielicious = Animator.StringToHash( "veggielicious" );

    public static int red_hot_pattypepper = Animator.StringToHash( "red_hot_pattypepper" );

    public static int sea_burger = Animator.StringToHash( "sea_burger" );

    /// <summary>
    /// Single-word lowercase literals, one key per line; a label added to the locale text needs a
    /// matching field here before code can reach it.
    /// </summary>
    public static int patty = Animator.StringToHash( "patty" );

    public static int chicken = Animator.StringToHash( "chicken" );

    public static int tuna = Animator.StringToHash( "tuna" );

    public static int lobster = Animator.StringToHash( "lobster" );

    public static int bacon = Animator.StringToHash( "bacon" );

    public static int tomato = Animator.StringToHash( "tomato" );

    public static int lettuce = Animator.StringToHash( "lettuce" );

    public static int jalapenio = Animator.StringToHash( "jalapenio" );

    public static int pickles = Animator.StringToHash( "pickles" );

    public static int fries = Animator.StringToHash( "fries" );

    public static int cheese = Animator.StringToHash( "cheese" );

    public static int eggs = Animator.StringToHash( "eggs" );

    public static int cockroach = Animator.StringToHash( "cockroach" );

    public static int earthworm = Animator.StringToHash( "earthworm" );

    public static int grasshopper = Animator.StringToHash( "grasshopper" );

    public static int spider = Animator.StringToHash( "spider" );

    public static int butterfly = Animator.StringToHash( "butterfly" );

    public static int lollypops = Animator.StringToHash( "lollypops" );

    public static int chocolate = Animator.StringToHash( "chocolate" );

    public static int pie = Animator.StringToHash( "pie" );

    public static int iceCream = Animator.StringToHash( "iceCream" );

    public static int doughnut = Animator.StringToHash( "doughnut" );

    public static int fireworks = Animator.StringToHash( "fireworks" );

    /// <summary>
    /// help is a key of its own, separate from the help-prefixed keys below; sharing a prefix does
    /// not group hashes.
    /// </summary>
    public static int help = Animator.StringToHash( "help" );

    public static int settings = Animator.StringToHash( "settings" );

    public static int leaderboards = Animator.StringToHash( "leaderboards" );

    public static int achievements = Animator.StringToHash( "achievements" );

    public static int moreCartoon = Animator.StringToHash( "moreCartoon" );

    public static int rateThisGame = Animator.StringToHash( "rateThisGame" );

    public static int termsOfUse = Animator.StringToHash( "termsOfUse" );

    public static int privacyPolicy = Animator.StringToHash( "privacyPolicy" );

    public static int credits = Animator.StringToHash( "credits" );

    public static int legal = Animator.StringToHash( "legal" );

    public static int helpTapRight = Animator.StringToHash( "helpTapRight" );

    public static int helpTapLeft = Animator.StringToHash( "helpTapLeft" );

    public static int helpAvoidFirecrackers = Animator.StringToHash( "helpAvoidFirecrackers" );

    public static int helpBonusTime = Animator.StringToHash( "helpBonusTime" );

    public static int helpRecipes = Animator.StringToHash( "helpRecipes" );

	public static int soundAndMusic = Animator.StringToHash( "soundAndMusic" );

	public static int language = Animator.StringToHash( "language" );
	
	public static int resetData = Animator.StringToHash( "resetData" );

	/// <summary>
	/// Language names, keyed by the same codes that MelberexLocale.Codes lists, in the same order.
	/// </summary>
	public static int en = Animator.StringToHash( "en" );

	/// <summary>
	/// Each of these keys is hashed from the bare two-letter code, so one string serves both as the
	/// language code and as the key of its name.
	/// </summary>
	public static int fr = Animator.StringToHash( "fr" );

	public static int it = Animator.StringToHash( "it" );

	public static int ru = Animator.StringToHash( "ru" );

	public static int tr = Animator.StringToHash( "tr" );

	public static int pt = Animator.StringToHash( "pt" );

	public static int es = Animator.StringToHash( "es" );
	
	public static int ja = Animator.StringToHash( "ja" );
	
	public static int zh = Animator.StringToHash( "zh" );
	
	public static int ko = Animator.StringToHash( "ko" );

    /// <summary>
    /// The shared prefix ties nothing together: the hash of movementTutorialTap bears no relation
    /// to that of movementTutorialKeys.
    /// </summary>
    public static int movementTutorialTap = Animator.StringToHash( "movementTutorialTap" );
    public static int movementTutorialKeys = Animator.StringToHash( "movementTutorialKeys" );
    public static int movementHelpMoveRight = Animator.StringToHash( "movementHelpMoveRight" );
    public static int movementHelpMoveLeft = Animator.StringToHash( "movementHelpMoveLeft" );
    public static int firecrackersHelp = Animator.StringToHash( "firecrackersHelp" );
    public static int glowingItemsHelp = Animator.StringToHash( "glowingItemsHelp" );
    public static int recipesHelp = Animator.StringToHash( "recipesHelp" );

	/// <summary>
	/// leaderboards1 and leaderboards2 are keys of their own, not variants resolved from
	/// leaderboards.
	/// </summary>
	public static int leaderboards1 = Animator.StringToHash( "leaderboards1" );
	public static int leaderboards2 = Animator.StringToHash( "leaderboards2" );

    /// <summary>
    /// Each entry below is a name_ and des_ pair sharing a suffix, so adding one means adding both
    /// fields and both locale lines.
    /// </summary>
    public static int name_complete1burger = Animator.StringToHash( "name_complete1burger" );
    public static int des_complete1burger = Animator.StringToHash( "des_complete1burger" );

    public static int name_complete3burgers = Animator.StringToHash( "name_complete3burgers" );
    public static int des_complete3burgers = Animator.StringToHash( "des_complete3burgers" );

    public static int name_complete5burgers = Animator.StringToHash( "name_complete5burgers" );
    public static int des_complete5burgers = Animator.StringToHash( "des_complete5burgers" );

    public static int name_complete10burgers = Animator.StringToHash( "name_complete10burgers" );
    public static int des_complete10burgers = Animator.StringToHash( "des_complete10burgers" );

    /// <summary>
    /// The name key keeps its trailing _name, so the pair's suffixes differ; the locale text must
    /// carry the literal exactly as hashed here.
    /// </summary>
    public static int name_veggielicious_name = Animator.StringToHash( "name_veggielicious_name" );
    public static int des_veggielicious = Animator.StringToHash( "des_veggielicious" );

    public static int name_sweet_burger = Animator.StringToHash( "name_sweet_burger" );
    public static int des_sweet_burger = Animator.StringToHash( "des_sweet_burger" );

    public static int name_buggy_burger = Animator.StringToHash( "name_buggy_burger" );
    public static int des_buggy_burger = Animator.StringToHash( "des_buggy_burger" );

    public static int name_winged_burger = Animator.StringToHash( "name_winged_burger" );
    public static int des_winged_burger = Animator.StringToHash( "des_winged_burger" );

    public static int name_chicken_and_eggs = Animator.StringToHash( "name_chicken_and_eggs" );
    public static int des_chicken_and_eggs = Animator.StringToHash( "des_chicken_and_eggs" );

    /// <summary>
    /// The digits are only part of the literal text; no number is parsed from it.
    /// </summary>
    public static int name_points50000 = Animator.StringToHash( "name_points50000" );
    public static int des_points50000 = Animator.StringToHash( "des_points50000" );

    public static int name_100burgers = Animator.StringToHash( "name_100burgers" );
    public static int des_100burgers = Animator.StringToHash( "des_100burgers" );

    /// <summary>
    /// Field order has no effect on the values, so new pairs can go anywhere in the class.
    /// </summary>
    public static int name_allrecipes = Animator.StringToHash( "name_allrecipes" );
    public static int des_allrecipes = Animator.StringToHash( "des_allrecipes" );
    
}

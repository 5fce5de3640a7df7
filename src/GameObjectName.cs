/*
 * Scene object names shared across scripts. CN_MENU is the root the menus join with
 * "/Header/btn_back" for GameObject.Find. The fields are static but not readonly, so they can be
 * reassigned at run time.
 */
using UnityEngine;

public static class GameObjectName  
{
    public static string UTILS = "Utils";
    
	public static string LOSE_POPUP = "LosePopup";

    public static string RECIPES_UNLOCK_POPUP = "Recipes";

    public static string MAIN_MENU = "MainMenu";
    
    public static string INTRO = "Intro";
    
    public static string HUD = "HUD";
    
    public static string PAUSE_POPUP = "Pause";

    public static string FEEDBACKCANVAS = "FeedbackCanvas";
    
    public static string CN_MENU = "LORVORIX";
    
    public static string EXPLOTION = "Explosion";
    
    public static string SPLAT = "Splat";
    
    public static string BURGER_CLOSE = "BurgerClose";

}

/// <summary>
/// Placement name strings; they are static but not readonly, so any code can reassign them.
/// </summary>
public static class UpsightPlacement
{
	public static string LAUNCH = "game_launch";
	public static string MORE_CARTOON = "game_morecn";
	public static string PLAY = "game_play";
	public static string MENU = "game_menu";
	public static string PRIVACY = "game_privacy";
	public static string GAME_CENTER = "game_gamecenter";
}

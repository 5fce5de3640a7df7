/// <summary>
/// Sound event ids, each the hash of its event name. string.GetHashCode is only guaranteed stable
/// within one process, so these ids suit lookups in the same run, not storage.
/// GetBadItemExplosionId uses the item name's last character. A name ending in 2 gives the hash of
/// firecracker2_explosion, one ending in 1 matches FIRECRAKER1_EXPLOSION, and an empty name throws.
/// </summary>
public class SoundEventId
{
	public static readonly int FIRECRAKER1_EXPLOSION = "firecracker1_explosion".GetHashCode();
	public static readonly int CLOSE_BURGER = "close_burger".GetHashCode();
	public static readonly int CLOSE_RECIPE = "close_recipe".GetHashCode();
	public static readonly int COMBO_TIME = "combo_time".GetHashCode();
	public static readonly int FALLING_FIRECRACKER = "falling_firecracker".GetHashCode();
	public static readonly int ITEM = "item".GetHashCode();
	public static readonly int TAP_BUTTON = "tap_button".GetHashCode();
	public static readonly int TAP_PLAYBUTTON = "tap_playbutton".GetHashCode();
	public static readonly int MAIN_MENU = "main_menu".GetHashCode();
	public static readonly int INTRO = "intro".GetHashCode();
	public static readonly int LOSE_SCREEN = "lose_screen".GetHashCode();
	public static readonly int CUTSCENE_EXPLOSION = "cutscene_explosion".GetHashCode();
	public static readonly int MELBEREX_GOOD = "melberex_good".GetHashCode();
	public static readonly int MELBEREX_BAD = "melberex_bad".GetHashCode();

	public static int GetBadItemExplosionId( Item item )
	{
		char variant = item.name[ item.name.Length - 1 ];
		string eventName = "firecracker" + variant.ToString() + "_explosion";
		return eventName.GetHashCode();
	}
}

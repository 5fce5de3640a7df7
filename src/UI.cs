/*
 * Static UI helpers: language-change broadcast, localized text setting and the tap sound. The
 * current font is null until the first language change. While it is null, new listeners are only
 * registered. Once it is set, each new listener gets the current font straight away, so
 * late-created screens still localize.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;

public static class UI
{
	/// <summary>
	/// Listeners stay here until they remove themselves. Each screen does so in OnDestroy.
	/// </summary>
	public static List<UILanguageChangedListener> uiLanguageChangedListeners = new List<UILanguageChangedListener>();
	private static Font font = null;

	public static Font Fnt
	{
		get
		{
			return font;
		}
	}

	public static bool IsInitialized
	{
		get
		{
			return font != null;
		}
	}

	/// <summary>
	/// The font is stored before notifying, so listeners added during or after the broadcast see
	/// the new one.
	/// </summary>
	public static void ChangeLanguage(string newLanguageCode)
	{
		font = FontConfig.GetLanguageFont (newLanguageCode);

		foreach (UILanguageChangedListener listener in uiLanguageChangedListeners)
		{
			listener.ChangeLanguage(font);
		}
	}

	/// <summary>
	/// A listener added after the first language change is called at once with the current font,
	/// then registered.
	/// </summary>
	public static void AddLanguageChangedListener(UILanguageChangedListener changeLanguageListener)
	{
		if (IsInitialized)
		{
			changeLanguageListener.ChangeLanguage(font);
		}

		uiLanguageChangedListeners.Add (changeLanguageListener);
	}

	public static void RemoveLanguageChangedListener(UILanguageChangedListener changeLanguageListener)
	{
		uiLanguageChangedListeners.Remove (changeLanguageListener);
	}

    /// <summary>
    /// pathToText uses the same dot-separated child path as FindWithPath. A null font leaves the
    /// existing font in place.
    /// </summary>
    public static void SetText(GameObject rootGameObject, string pathToText, int localeId, Font newFont = null)
    {
        Text text = rootGameObject.FindWithPath(pathToText).GetComponent<Text>();

        if (newFont != null)
        {
            text.font = newFont;
        }

        text.text = MelberexLocale.GetString(localeId);
    }
	
    public static void PlayTapSound()
    {
        SoundManager.instance.PlayEvent(SoundEventId.TAP_BUTTON);
    }
}

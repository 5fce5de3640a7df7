/*
 * Settings screen for sound, language choice and resetting saved progress. Its back button returns
 * to the root menu. The sound label is rewritten from the sound manager's mute state whenever the
 * screen wakes, is entered or the sound is toggled. A reset asks for confirmation first. On
 * confirm, it clears saved data and the session best, jumps the root menu straight to its idle
 * pose, and hands control back to the main menu.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CNSettingsMenu : CNMenu, UILanguageChangedListener
{
	public CNLanguageMenu languageMenu;
	public Text soundText;

	/// <summary>
	/// The label names the action a tap would take: muted shows "ENABLE", unmuted shows "DISABLE".
	/// It is fixed English text, not from the locale.
	/// </summary>
	private void SetSoundText()
    {
		if (SoundManager.instance.IsMute)
        {
            soundText.text = "ENABLE SOUND & MUSIC";
        }
        else
        {
            soundText.text = "DISABLE SOUND & MUSIC";
        }

    }
	void Awake()
	{
		UI.AddLanguageChangedListener(this);
		SetSoundText();
	}

	void OnDestroy()
	{
		UI.RemoveLanguageChangedListener(this);
	}

    override public void Enter()
    {
		SetSoundText();
        SetBackHandler(BackToRootMenu);
    }

	public void HandleSoundAndMusic()
    {
        // Toggle comes before SetSoundText, so the label reflects the new state.
        SoundManager.instance.Toggle();
        SetSoundText();
        UI.PlayTapSound();
    }
	public void HandleLanguages(){
		GotoMenu(languageMenu);
	}

	public void HandleReset()
	{
		UI.PlayTapSound();

		// DoReset runs only if the player confirms.
		Confirmation.Enter("Warning", "If you reset the game data you will lose all of your current progress. Are you sure you want to continue?", DoReset);
	}

	void DoReset()
    {
        SaveBehaviour.instance.Reset();
        Game.GetInstance().sessionBestScore = 0;

        // This screen is hidden directly rather than through GotoMenu, so no out animation plays.
        this.DeactiveGameObject();

        CNMenu.rootMenu.gameObject.SetActive(true);
        // The root is shown in its idle pose and entered, then left at once for the main menu. The
        // cast below requires rootMenu to be a CNRootMenu.
        CNMenu.rootMenu.PlayAnimation(CNMenu.IDLE_ANIMATION);
        CNMenu.rootMenu.Enter();
        ((CNRootMenu)CNMenu.rootMenu).BackToMainMenu();
    }

	public void ChangeLanguage(Font newFont)
	{
		foreach (KeyValuePair<string, int> pair in ButtonNameToLocaleIdMap)
		{
			// Keys are direct child names, and each label is the "Text" child under it.
			UI.SetText(gameObject.FindChild(pair.Key), "Text", pair.Value, newFont);
		}
	}

	public Dictionary<string, int> ButtonNameToLocaleIdMap
	{
		get
		{
			Dictionary<string, int> dict = new Dictionary<string, int>();

			dict.Add("Sound", LocaleIds.soundAndMusic);
			dict.Add("Languages", LocaleIds.language);
			dict.Add("Reset", LocaleIds.resetData);

			return dict;
		}
	}
}

/*
 * Builds one button per supported language code and switches the game's language when one is
 * chosen. It then returns straight to the root menu, skipping the settings screen.
 */
using UnityEngine;
public class CNLanguageMenu : CNMenu
{
	public CNSettingsMenu settingsMenu;

	void Awake()
	{
		SetupButtons();
	}

    override public void Enter()
    {
		SetBackHandler(BackToSettings);
	}

	void BackToSettings()
	{
		GotoMenu(settingsMenu);
	}

	public void HandleLanguage(string languageCode)
	{
		// The locale is set before leaving, so the root menu reappears in the new language.
		MelberexLocale.Set(languageCode);
        BackToRootMenu();
	}
		
	void SetupButtons()
	{
		
        foreach (string code in MelberexLocale.Codes)
        {

            string language = Locale.CodeToName (code);

			// Each button is found by the language's name. It is labelled with the locale id made
			// from hashing the code, in that language's own font.
			UI.SetText (gameObject.FindChild (language), "Text", Animator.StringToHash (code), FontConfig.GetLanguageFont (code));
        }
	}
}

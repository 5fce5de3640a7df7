/*
 * Sets up the help screen, whose back button returns to the root menu. On each language change, it
 * fills five numbered help texts from a fixed list of locale ids.
 */
using UnityEngine;
using UnityEngine.UI;

public class CNHelpMenu : CNMenu, UILanguageChangedListener
{	
	void Awake()
	{
		UI.AddLanguageChangedListener(this);
	}

	void OnDestroy()
	{
		UI.RemoveLanguageChangedListener(this);
	}

    public override void Enter()
    {
        SetBackHandler(BackToRootMenu);
    }

	public void ChangeLanguage(Font newFont)
	{
		int[] localeIds = InstructionLocaleIds;

		// Children are named from 1, so index 2 fills "help3.Text" with the firecrackers help
		// string. Each pair means a child, then its Text child.
		for (int i = 0, length = localeIds.Length; i != length; i++)
		{
			UI.SetText(gameObject, "help" + (i + 1) + ".Text", localeIds[i], newFont);
		}
	}



	/// <summary>
	/// Builds a new array on each read. The order here decides which numbered help child gets which
	/// text.
	/// </summary>
	public int[] InstructionLocaleIds
	{
		get
		{
			return new int[] { LocaleIds.movementHelpMoveRight, LocaleIds.movementHelpMoveLeft, LocaleIds.firecrackersHelp, LocaleIds.glowingItemsHelp, LocaleIds.recipesHelp };
		}
	}
}

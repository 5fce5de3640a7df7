using UnityEngine;
using UnityEngine.UI;

public class CNCreditsMenu : CNMenu, UILanguageChangedListener
{
    public Animator creditsAnimator;
    
	void Awake()
	{
		UI.AddLanguageChangedListener(this);
	}

	void OnDestroy()
	{
		UI.RemoveLanguageChangedListener(this);
	}

    /// <summary>
    /// Plays idle first so the scroll animation starts from the top each time the credits are
    /// entered.
    /// </summary>
    override public void Enter()
    {
        SetBackHandler(BackToRootMenu);
        creditsAnimator.Play("cnmenu_credits_idle");
        creditsAnimator.Play("cnmenu_credits_scroll");
    }

	public void ChangeLanguage(Font newFont) {}
}

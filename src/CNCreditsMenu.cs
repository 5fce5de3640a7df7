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
    /// Plays idle, then the scroll from its first frame, so the credits start from the top each time
    /// they are entered.
    /// </summary>
    override public void Enter()
    {
        SetBackHandler(BackToRootMenu);
        creditsAnimator.Play("cnmenu_credits_idle");
        creditsAnimator.Play("cnmenu_credits_scroll", -1, 0f);
    }

	public void ChangeLanguage(Font newFont) {}
}

/*
 * Base class for the in-game menu screens, which share one header back button and an Escape-key
 * shortcut to it. Moving between screens goes through GotoMenu. It plays this screen's out
 * animation, then hides this screen, shows the target, calls its Enter and plays its in animation.
 * The GraphicRaycaster's enabled flag stands for whether the screen takes input. It is off from
 * the start of each animation until the in animation ends.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public abstract partial class CNMenu : MonoBehaviour
{
    /// <summary>
    /// Runs once when the out animation ends. GotoMenu stores its screen switch here.
    /// </summary>
    protected Delegate0 outAnimationHandler;
	/// <summary>
	/// Set by the root menu's Enter. Every screen's Escape handling reads it, so it must be
	/// assigned before any screen updates.
	/// </summary>
	public static Button backButton;
	/// <summary>
	/// Assigned at the end of the root menu's Start. Before that, BackToRootMenu passes null to
	/// GotoMenu.
	/// </summary>
	protected static CNMenu rootMenu;

    public static readonly string IN_ANIMATION = "cnmenu_subscreen_in";
    public static readonly string OUT_ANIMATION = "cnmenu_subscreen_out";
    public static readonly string IDLE_ANIMATION = "cnmenu_subscreen_idle";

    public void PlayInAnimation()
    {
        this.PlayAnimation(IN_ANIMATION, true);
		DisableInput();
    }

    protected void PlayOutAnimation(Delegate0 handler = null)
    {
        this.PlayAnimation(OUT_ANIMATION, true);
        DisableInput();
        outAnimationHandler = handler;
    }

    public void HandleInAnimationEnd()
    {
        EnableInput();
    }

    public void HandleOutAnimationEnd()
    {
        if (outAnimationHandler != null)
            outAnimationHandler();
    }

    protected void DisableInput()
    {
        GetComponent<GraphicRaycaster>().enabled = false;
    }

    protected void EnableInput()
    {
        GetComponent<GraphicRaycaster>().enabled = true;
    }

	/// <summary>
	/// Looks the header button up by path each time and replaces all its listeners. This leaves
	/// exactly one back action, the one for the current screen.
	/// </summary>
	protected void SetBackHandler(UnityAction backHandler)
	{
        GameObject backButton = GameObject.Find(GameObjectName.CN_MENU + "/Header/btn_back");

        Button button = backButton.GetComponent<Button>();
        button.onClick.RemoveAllListeners();
    	button.onClick.AddListener(backHandler);
	}

	void Update()
	{
		// Escape acts only when no confirmation is open, this screen takes input and the back
		// button is not briefly disabled. It then does whatever the last SetBackHandler
		// registered.
		if (Confirmation.onScreen() == false 
            && GetComponent<GraphicRaycaster>().enabled 
            && Input.GetKeyUp(KeyCode.Escape)
            && CNMenu.backButton.interactable)
		{
            CNMenu.backButton.onClick.Invoke();
		}
	}

    abstract public void Enter();

	protected void BackToRootMenu()
	{
		GotoMenu(CNMenu.rootMenu);
	}

    /// <summary>
    /// Plays this menu's out animation; when it ends, this menu is hidden and the target is shown,
    /// entered and played in.
    /// </summary>
    protected void GotoMenu(CNMenu menu)
    {
        PlayOutAnimation(() =>
        {
            this.DeactiveGameObject();
            menu.gameObject.SetActive(true);
            menu.Enter();
            menu.PlayInAnimation();
        });
    }
}

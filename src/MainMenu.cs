/*
 * Runs the title menu: it plays its in-animation on entry and enables the buttons only once the
 * in-animation has ended and the game reports it is initialized. It leaves through an
 * out-animation whose end handler opens the intro, the privacy-policy web view or the settings
 * menu. The recipe button instead shows the pause popup in recipe mode. Update maps Escape to
 * closing the recipe list or asking for quit confirmation when no other overlay is active.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenu : AnimatedPopup, UILanguageChangedListener {

    public URL url;

    public GameObject webViewPrefab;
    public GameObject introPrefab;

	public GameObject cnMenu;

    public Toggle soundToggle;

    /// <summary>
    /// Set when the in-animation ends. Together with Game.IsInitialized it gates Enable, and
    /// ToggleSound ignores calls while it is false.
    /// </summary>
    private bool entered;

    private PausePopup recipePopup;

    private CNRootMenu cnRoot;

    private const int PRIVACY_POLICY_BUTTON_INDEX = 3;

	void Awake () {
        InitAndListenLanguageChange();
        // Buttons stay disabled until MainMenuInAnimationEnded or HandleInitializationCompleted,
        // whichever comes second, enables them.
        SetButtonsInteractable(false);

        recipePopup = GameObject.Find(GameObjectName.PAUSE_POPUP).GetComponent<PausePopup>();
        // Static back-reference so the pause popup can call HandleHideRecipes and Enter.
        PausePopup.mainMenu = this;
	}

    void Start() {
        Enter();
    }

	public void Enter() {
        SoundManager.instance.PlayMusic(SoundEventId.MAIN_MENU);

        entered = false;
        if (!gameObject.activeInHierarchy) {
            gameObject.SetActive(true);
        }
        animator.Update(0);
		PlayAnimation("MainMenuIn");
        cnMenu.SetActive(false);
	}

    public void ReenterFromView(GameObject otherView) {
        Destroy(otherView);
        gameObject.SetActive(true);
        Game.GetInstance().gameObject.SetActive(true);
        Enter();
    }

	public void MainMenuInAnimationEnded() {
		SplashVideos.ended = true;

        // entered is still false at this point, so ToggleSound ignores any call this assignment
        // triggers.
        soundToggle.isOn = !SoundManager.instance.IsMute;

        entered = true;
        if (Game.GetInstance().IsInitialized) {
            Enable();
        }
	}
	
	public void ChangeLanguage(Font newFont) {
        UI.SetText(gameObject, "PrivacyPolicyButton.Text", LocaleIds.privacyPolicy, null);
	}

	public void HandleInitializationCompleted() {
		if (entered) {
            Enable();
		}
	}

    private void Enable() {
        SetButtonsInteractable(true);
    }
	
	public void HandlePlayButton() {
		SoundManager.instance.PlayEvent(SoundEventId.TAP_PLAYBUTTON);
		PlayOutAnimation("MainMenuOut", ShowIntro);
        Game.GetInstance().ResetBackground();
	}

	public void HandleMoreCNButton() {
        UI.PlayTapSound();
        Application.OpenURL(url.moreGames);
	}

	private void ShowIntro() {
		var intro = Instantiate(introPrefab);
        intro.name = GameObjectName.INTRO;
		gameObject.SetActive(false);
	}

	public void ToggleSound() {
        if (!entered) {
            return;
        }
		SoundManager.instance.Toggle();
        UI.PlayTapSound();
	}

	public void HandlePrivacyButton() {
        UI.PlayTapSound();
		PlayOutAnimation("MainMenuOut", ShowPrivacyPolicy);
	}

    public void HandleSettings() {
        UI.PlayTapSound();
        PlayOutAnimation("MainMenuOut", GotoCNMenu);
    }

    public void HandleRecipes() {
        UI.PlayTapSound();
        ShowRecipePopUp();
        // DummyMethod is a no-op end handler, so the recipe popup stays on screen while the menu
        // animates out.
        PlayOutAnimation("MainMenuOutWithoutFade", DummyMethod);
    }

    public void HandleHideRecipes() {
        UI.PlayTapSound();
        PlayOutAnimation("MainMenuInWithoutFade", DummyMethod);
    }

    public void DummyMethod() {}

    private void GotoCNMenu() {
        entered = false;
        cnMenu.SetActive(true);
        cnMenu.name = GameObjectName.CN_MENU;
        cnRoot = cnMenu.FindChild("Main").GetComponent<CNRootMenu>();
        cnRoot.mainMenu = this;

        // Rebind resets the settings menu's animator so its animation starts from the beginning.
        cnMenu.GetComponent<Animator>().Rebind();
    }

    private void ShowRecipePopUp() {
        recipePopup.ShowRecipes();
    }

	private void ShowPrivacyPolicy() {
		var webView = Instantiate(webViewPrefab);
        var webViewScript = webView.GetComponent<WebView>();
        webViewScript.onBack = ReenterFromView;
        webViewScript.LoadCacheAndShow(url.privacyAndTermsOfUse, url.privacyPolicyAnchor);
        // Deactivates the menu and the game until the web view's onBack calls ReenterFromView,
        // which destroys the view and re-enters the menu.
        LoseFocus();
	}

    private void LoseFocus() {
        gameObject.SetActive(false);
        Game.GetInstance().gameObject.SetActive(false);
    }

	public void ShowLeaderboards() {
        UI.PlayTapSound();
	}

	public void MainMenuOutAnimationEnd() {
		outAnimationHandler();
	}

    void Update() {
        // Escape is ignored while the settings menu, its web view or PPToUPrompt is on screen.
        if (cnRoot == null || !cnRoot.webViewActive) {
            if (!cnMenu.activeSelf && !PPToUPrompt.onScreen && Input.GetKeyUp(KeyCode.Escape)) {
                if (recipePopup.justShowRecipes) {
                    recipePopup.HandleExitButton();
                } else if (!Confirmation.onScreen()) {
                    Confirmation.Enter("Warning!", "Are you sure you want to leave the game?", Application.Quit, null);
                }
            }
        }
    }
}

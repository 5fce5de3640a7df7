/*
 * One popup serves two modes: an in-game pause with resume, retry and home buttons, and a recipe
 * browser opened from the main menu with only an exit button. Both modes show the recipe card, and
 * every exit path calls recipeCard.Exit to drop its input subscription. Leaving through home or
 * retry uses animation events: midway the game is resumed, all items are recycled and the game
 * ends, then at the end retry restarts the game. ResumeEnd closes the popup and either disables
 * input or resumes the game, depending on the mode.
 */
using UnityEngine;
using UnityEngine.UI;

public class PausePopup : AnimatedPopup, UILanguageChangedListener {

    private RecipeCard recipeCard;
    private GameObject titleBackground;
    private GameObject title;
    private Text titleText;
    private GameObject resumeButton;
    private GameObject exitButton;
    private GameObject retryButton;
    private GameObject homeButton;

    public bool justShowRecipes;

    public static MainMenu mainMenu;
    
    /// <summary>
    /// Set by the home and retry handlers and read by the two animation events that follow.
    /// </summary>
    private PauseExitCodes exitCode;
    enum PauseExitCodes {
        RETRY,
        HOME,
    }

	private void Awake() {
        InitAndListenLanguageChange();

        var recipes = gameObject.FindWithPath("pause_container.recipes_container.recipes");
        recipeCard = recipes.GetComponent<RecipeCard>();

        title = gameObject.FindWithPath("pause_container.title");
        titleText = title.GetComponent<Text>();
        resumeButton = gameObject.FindWithPath("pause_container.PlayButton");
        exitButton = gameObject.FindWithPath("pause_container.ExitButton");
        retryButton = gameObject.FindWithPath("pause_container.btn_retry");
        homeButton = gameObject.FindWithPath("pause_container.btn_home");
    }

    public void ShowRecipes() {
        // Input uses pause mode while browsing; ResumeEnd switches it back to disabled mode.
        InputHandler.Instance.SetPauseMode();
        justShowRecipes = true;
        exitButton.SetActive(true);
        titleText.text = "BURGER MENU";
        resumeButton.SetActive(false);
        retryButton.SetActive(false);
        homeButton.SetActive(false);
        gameObject.SetActive(true);
        PlayAnimation("pause_in");
        recipeCard.Enter(RecipeBook.Instance.Recipes);
    }

	public void Pause() {
        justShowRecipes = false;
        exitButton.SetActive(false);
        titleText.text = "PAUSE";
        resumeButton.SetActive(true);
        retryButton.SetActive(true);
        homeButton.SetActive(true);
		Game.GetInstance().Pause();
		gameObject.SetActive(true);
		PlayAnimation("pause_in");
        recipeCard.Enter(RecipeBook.Instance.Recipes);
	}

	public void ChangeLanguage(Font newFont) {
        recipeCard.ChangeLanguage(newFont);
	}

	public void HandlePlayButton() {
		SoundManager.instance.PlayEvent(SoundEventId.TAP_PLAYBUTTON);
		Resume();
	}

    public void HandleExitButton() {
        recipeCard.Exit();
        PlayAnimation("pause_out");
        mainMenu.HandleHideRecipes();
    }

	public void HandleHomeButton() {
        recipeCard.Exit();
		UI.PlayTapSound();
		exitCode = PauseExitCodes.HOME;
		PlayAnimation("pause_home_retry_out");
	}

	public void HandleRetryButton() {
        recipeCard.Exit();
		UI.PlayTapSound();
		exitCode = PauseExitCodes.RETRY;
		PlayAnimation("pause_home_retry_out");
	}

	public void HomeOrRetryOutMid() {
		var game = Game.GetInstance();
		// The game is resumed before GameOver, and every Item in the scene is deactivated and
		// recycled so none is left behind.
		game.Resume();
		Item[] items = GameObject.FindObjectsOfType<Item>();
		foreach (var item in items) {
			item.isActive = false;
			item.toRecycle = true;
            item.Recycle();
        }
		game.GameOver();
		switch (exitCode) {
            case PauseExitCodes.HOME:
                mainMenu.Enter();
            break;
            case PauseExitCodes.RETRY:
                game.ResetPositions();
            break;
		}
	}

	public void HomeOrRetryOutEnd() {
		switch (exitCode) {
            case PauseExitCodes.HOME:
            // Home needs no end step, since mainMenu.Enter already ran midway through the
            // animation.
            break;
            case PauseExitCodes.RETRY:
                Game.GetInstance().Restart();
			break;
		}
	}

	public void Resume() {
        recipeCard.Exit();
		PlayAnimation("pause_out");
	}

	public void ResumeEnd() {
        // justShowRecipes records which mode opened the popup. Recipe mode never paused the game,
        // so it must not resume it.
        if (justShowRecipes) {
            justShowRecipes = false;
            InputHandler.Instance.SetDisabledMode();
        } else {
            Game.GetInstance().Resume();
        }
		gameObject.SetActive(false);
	}

}

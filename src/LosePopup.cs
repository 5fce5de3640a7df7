/*
 * Shows the end-of-game score breakdown and the best score, and sends the player either into a new
 * game or back to the main menu. Enter fills the text fields from the Game and plays the
 * in-animation. The button handlers play the shared out-animation and set toMainMenu. Animation
 * events then finish the flow: HandleOutAnimationMid either returns to the menu or resets
 * positions, and on the play path the handler given to PlayOutAnimation reaches ContinueToGame.
 * ChangeLanguage relabels the titles and swaps fonts on the score fields.
 */
using UnityEngine;
using UnityEngine.UI;

public class LosePopup : AnimatedPopup, UILanguageChangedListener {

	[HideInInspector]
	public Game game;
	[HideInInspector]
	public MainMenu mainMenu;

	/// <summary>
	/// True once the home button is pressed. It decides which branch HandleOutAnimationMid takes
	/// and blocks repeated Escape presses.
	/// </summary>
	private bool toMainMenu;

    private void Awake() {
        InitAndListenLanguageChange();
        foreach (var button in buttons) {
            if (button.name == "btn_leaderboard")
                button.gameObject.SetActive(false);
        }
    }

	public void Enter() {
		toMainMenu = false;
		gameObject.SetActive(true);

		var scoresContainer = ScoresContainer;
		scoresContainer.FindChild("burgers_title").GetComponent<Text>().text = MelberexLocale.GetString(LocaleIds.burgers_score) + " x" + game.hamburgerQty;
		scoresContainer.FindChild("items_score").GetComponent<Text>().text = game.GetScore(ScoreSource.Item).ToString();
        scoresContainer.FindChild("burgers_score").GetComponent<Text>().text = game.GetScore(ScoreSource.Burger).ToString();
        scoresContainer.FindChild("recipes_score").GetComponent<Text>().text = game.GetScore(ScoreSource.Recipe).ToString();
		scoresContainer.FindChild("combos_score").GetComponent<Text>().text = game.GetScore(ScoreSource.Combo).ToString();
		scoresContainer.FindChild("total_score").GetComponent<Text>().text = game.currentScore.ToString();

        var bestScoreContainer = BestScoreContainer;
        bestScoreContainer.FindChild("hiscore_score").GetComponent<Text>().text = Score.GetBest().ToString();

		// Cleared so the Escape check in Update works again and a handler from the previous visit
		// does not fire.
		outAnimationHandler = null;
		animator.enabled = true;
		PlayAnimation("LoseScreenIn");
		SoundManager.instance.PlayMusic(SoundEventId.LOSE_SCREEN);
	}

	public void ChangeLanguage(Font newFont) {
		var scoresContainer = ScoresContainer;
		UI.SetText(scoresContainer, "items_title", LocaleIds.items_score, newFont);
		UI.SetText(scoresContainer, "burgers_title", LocaleIds.burgers_score, newFont);
        UI.SetText(scoresContainer, "recipes_title", LocaleIds.recipes_score, newFont);
		UI.SetText(scoresContainer, "combos_title", LocaleIds.combos_score, newFont);
		UI.SetText(scoresContainer, "total_title", LocaleIds.total_score, newFont);

		scoresContainer.FindChild("items_score").GetComponent<Text>().font = newFont;
		scoresContainer.FindChild("burgers_score").GetComponent<Text>().font = newFont;
        scoresContainer.FindChild("recipes_score").GetComponent<Text>().font = newFont;
		scoresContainer.FindChild("combos_score").GetComponent<Text>().font = newFont;
		scoresContainer.FindChild("total_score").GetComponent<Text>().font = newFont;

		UI.SetText(gameObject.FindWithPath("lose_bg.title_bg"), "lose_title", LocaleIds.gameOver, newFont);

		var bestScoreContainer = BestScoreContainer;
		UI.SetText(bestScoreContainer, "hiscore_title", LocaleIds.best_score, newFont);
		bestScoreContainer.FindChild("hiscore_score").GetComponent<Text>().font = newFont;
	}

	public void LosePopupInAnimationEnded() {
		SetButtonsInteractable(true);
	}

	public void HandlePlayButton() {
		SoundManager.instance.PlayEvent(SoundEventId.TAP_PLAYBUTTON);
		PlayOutAnimation("LoseScreenOut", ContinueToGame);
		toMainMenu = false;
	}

	private void Update() {
		// Escape acts as the home button only while no exit is pending; either a stored handler or
		// toMainMenu blocks it.
		if (!toMainMenu && outAnimationHandler == null && Input.GetKeyUp(KeyCode.Escape)) {
			HandleHomeButton();
		}
	}
	
	public void HandleHomeButton() {
		UI.PlayTapSound();
		// No end handler is stored; the move to the main menu happens in HandleOutAnimationMid
		// instead.
		PlayOutAnimation("LoseScreenOut", null);
		toMainMenu = true;
	}

	public void ContinueToGame() {
		gameObject.SetActive(false);
		game.HandleLosePopupAccepted();
	}

	
	public void BackToMainMenu() {
		gameObject.SetActive(false);
		mainMenu.Enter();
	}

	public GameObject ScoresContainer { get { return gameObject.FindWithPath("lose_bg.scores"); } }
	public GameObject BestScoreContainer { get { return gameObject.FindWithPath("lose_bg.hiscore_bg"); } }

	public void HandleLeaderboardsButton() {

	}

    /// <summary>
    /// Runs midway through the out-animation. On the play path it resets positions here, and
    /// ContinueToGame follows at the end through the stored handler.
    /// </summary>
    public void HandleOutAnimationMid() {
        if (toMainMenu)
            BackToMainMenu();
        else {
            Game.GetInstance().ResetPositions();
        }
    }
}

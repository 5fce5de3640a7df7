/*
 * Drives the in-game heads-up display: it shows the score and burger count, plays its in and out
 * animations, and keeps a combo slider in step with the character's stack combo time every frame.
 * Animation events call the Handle*Animation methods, which enable the pause button after the
 * in-animation and deactivate the object after the out-animation. The pause button pauses or
 * resumes through the pause popup, depending on the game's paused state.
 */
using UnityEngine;
using UnityEngine.UI;

public class HUD : MonoBehaviour {

	[HideInInspector]
	public bool comboBarIsIn;

	public Slider comboBar;
	public Text burgerCountField;
	public Text scoreField;

	[HideInInspector]
	public PausePopup pausePopup;

	public Button PauseButton { get { return gameObject.FindWithPath("background.pause").GetComponent<Button>(); } }

    public void Show() {
        gameObject.SetActive(true);
        // Resets both fields to zero.
        ShowScore(0);
        ShowBurgerCount(0);
        GetComponent<Animator>().Play("HudIn");
        // Update(0) evaluates both animators immediately, so the first pose is applied now rather
        // than on the next frame.
        GetComponent<Animator>().Update(0);
        comboBar.GetComponent<Animator>().Update(0);
    }

    public void Hide() {
        GetComponent<Animator>().Play("HudOut");
        PauseButton.interactable = false;
        HideComboBar();
    }

	public void ShowScore(int score) {
        scoreField.text = score.ToString();
	}

    public void ShowBurgerCount(int burgerCount) {
        burgerCountField.text = Locale.GetString(LocaleIds.xcounter, burgerCount);
    }

    public void HandleHUDInAnimation() {
		PauseButton.interactable = true;
	}

	public void HandleHUDOutAnimation() {
		gameObject.SetActive(false);
	}

	public void ShowComboBar() {
        comboBar.GetComponent<Animator>().Play("combo_in");
        comboBar.transform.Find("Image/combo_multiplier").GetComponent<Text>().text = "x" + Game.GetInstance().comboMultiplier;
		comboBarIsIn = true;
	}

	private void HideComboBar() {
		if (!comboBarIsIn)
			return;
		comboBar.GetComponent<Animator>().Play("combo_out");
		comboBarIsIn = false;
	}

	public void StayOut() {
		comboBar.GetComponent<Animator>().Play("combo_idle");
	}

	void Update() {
		// The slider shows remaining combo time as a fraction of the full combo time; for example,
		// 1.5 of 3 seconds gives 0.5. Reaching zero hides the bar.
		comboBar.value = Game.GetInstance().character.stack.comboTime / Game.GetInstance().comboTime;
        if (comboBar.value <= 0 && comboBarIsIn) {
			HideComboBar();
		}
	}

    public void HandlePause() {
        var game = Game.GetInstance();
        SoundManager.instance.PlayEvent(SoundEventId.TAP_BUTTON);
        if (!game.IsPaused) {
            pausePopup.Pause();
        } else {
            pausePopup.Resume();
        }
    }
}

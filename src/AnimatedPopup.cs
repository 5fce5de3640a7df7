/*
 * Base for animated UI panels: playing any animation disables the listed buttons. Animation-event
 * callbacks then either re-enable the buttons when an in-animation ends or run the stored handler
 * when an out-animation ends.
 */
using UnityEngine;
using UnityEngine.UI;

public class AnimatedPopup : MonoBehaviour {

	public Button[] buttons;
	[HideInInspector]
	public Animator animator;
	/// <summary>
	/// Set by PlayOutAnimation and called by HandleOutAnimation. It is not cleared after running,
	/// so subclasses reset it themselves where needed.
	/// </summary>
	protected Delegate0 outAnimationHandler;

	public void Init() {
		animator = GetComponent<Animator>();
	}

	public void InitAndListenLanguageChange() {
        Init();
		UI.AddLanguageChangedListener((UILanguageChangedListener)this);
	}

	protected void PlayAnimation(string animationName) {
		animator.Play(animationName);
		SetButtonsInteractable(false);
	}

	protected void PlayOutAnimation(string animationName, Delegate0 animationEndHandler) {
		outAnimationHandler = animationEndHandler;
		PlayAnimation(animationName);
	}

	public void HandleInAnimation() {
		SetButtonsInteractable(true);
	}

	public void HandleOutAnimation() {
		if (outAnimationHandler != null) {
			outAnimationHandler();
		}
	}

	protected void SetButtonsInteractable(bool enable) {
		for (int i = 0, length = buttons.Length; i != length; i++)
			buttons[i].interactable = enable;
	}

}

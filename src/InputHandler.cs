/*
 * Turns keyboard, mouse and touch input into game actions through the swappable mode delegate that
 * the Set...Mode methods assign. Game mode only records left and right flags, which are read later
 * through IsLeft and IsRight. Paused mode raises movedHorizontally from arrow keys or a horizontal
 * swipe. Restart mode restarts the game on Return or a new touch. The first instance constructed
 * becomes the static Instance.
 */
using UnityEngine;

public class InputHandler
{
	public Delegate0 mode;
	
	public delegate void VoidInt(int value);
	public event VoidInt movedHorizontally;
	
	public Game game;
	
	public float distanceToSwipeRecipe = 100;
	
	private static InputHandler instance = null;
	
	private int swipeTouchId;
	private float swipeStartX = -1;
	
	private bool right;
	private bool left;
	
	[HideInInspector]
	public PausePopup pausePopup;
	[HideInInspector]
	public RecipesUnlock recipesUnlockPopup;
	
	private bool cantTouchThis;
	
	public static InputHandler Instance {
		get {
			return instance;
		}
	}
	
	public InputHandler (Game game) {
		// Only the first instance is kept. Later instances do not replace it but still work on
		// their own.
		if (instance == null) {
			instance = this;
		}
		
		this.game = game;
	}
	
	void GameMode () {
		
		if (IsPausePressed ()) {
			pausePopup.Pause ();
			SoundManager.instance.PlayEvent (SoundEventId.TAP_BUTTON);
				
		} else {
			right = Input.GetKeyDown (KeyCode.RightArrow);
			left = Input.GetKeyDown (KeyCode.LeftArrow);
			
			// Clicks in the top 13 percent of the screen are ignored. cantTouchThis makes a press
			// count once until the mouse button comes up.
			if ((Input.mousePosition.y / Screen.height) < .87f && Input.GetMouseButtonDown (0) && !cantTouchThis) {
				// The screen is split at its middle, so on a screen 1080 pixels wide a click at x
				// 540 counts as right.
				right = Input.mousePosition.x >= (Screen.width / 2);
				left = !right;
				cantTouchThis = true;
			} else if (Input.GetMouseButtonUp (0)) {
				cantTouchThis = false;
			}
		}
	}
	
	public void PausedMode () {
		// With no subscribers, nothing is handled here, including the pause key and swipes.
		if (movedHorizontally == null) {
			return;
		}
		
		if (IsLeftPressed ()) {
			movedHorizontally (-1);
		} else if (IsRightPressed ()) {
			movedHorizontally (1);
		} else if (IsPausePressed ()) {
			pausePopup.Resume ();
			SoundManager.instance.PlayEvent (SoundEventId.TAP_BUTTON);
		}
		
		if (Input.touchCount > 0) {
			// A swipeStartX of -1 means no swipe is being tracked. The first touch that has just
			// begun starts one.
			if (swipeStartX < 0) {				
				foreach (Touch t in Input.touches) {
					if (t.phase == TouchPhase.Began) {
						swipeTouchId = t.fingerId;
						swipeStartX  = t.position.x;
						break;
					}
				}
			} else {
				// If the tracked finger is gone, Find returns a default Touch whose phase is not
				// Ended, so tracking simply continues.
				Touch touch = System.Array.Find (Input.touches, t => t.fingerId == swipeTouchId);
				
				if (touch.phase == TouchPhase.Ended) {
					float swipeDistanceX = touch.position.x - swipeStartX;
					
					// The direction is mirrored: a rightward swipe longer than
					// distanceToSwipeRecipe, for example 150 pixels against 100, sends -1.
					if (Mathf.Abs (swipeDistanceX) > distanceToSwipeRecipe) {
						if (swipeDistanceX > 0) {
							movedHorizontally (-1);
						} else if (swipeDistanceX < 0) {
							movedHorizontally (1);
						}
					}
					
					swipeStartX = -1;
				}
			}
		}
	}
	
	public void RestartMode () {
		if (Input.GetKeyDown (KeyCode.Return)) {
			game.Restart ();
		} else if (Input.GetKeyDown (KeyCode.Escape)) {
		}
		
		int touchs = Input.touchCount;
		if(touchs > 0) {	
			if (Input.GetTouch (0).phase == TouchPhase.Began){
				game.Restart ();
			}
		}
	}
	
	
	public bool IsPausePressed () {
		// Escape triggers on release, P on press.
		return Input.GetKeyDown (KeyCode.P) || Input.GetKeyUp (KeyCode.Escape);
	}
		
	public bool IsRightPressed () {
		return Input.GetKeyDown (KeyCode.RightArrow) || Input.GetKeyDown (KeyCode.D);
	}
	
	public bool IsLeftPressed () {
		return Input.GetKeyDown (KeyCode.LeftArrow) || Input.GetKeyDown (KeyCode.A);
	}
	
	public void DisabledMode () {
		;
	}
	
	public void SetGameMode () {
		mode = new Delegate0 (GameMode);
	}
	public void SetRestartMode () {
		mode = new Delegate0 (RestartMode);
	}
	public void SetDisabledMode () {
		// Clears the flags so a stale direction is not read while input is off.
		left = right = false;
		mode = new Delegate0 (DisabledMode);
	}
	public void SetPauseMode () {
		right = left = false;
		mode = new Delegate0 (PausedMode);
	}
	
	public bool IsRight () {
		return right;
	}
	
	public bool IsLeft () {
		return left;
	}
}

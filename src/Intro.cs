/*
 * Receives intro cutscene animation events. At the end it destroys itself, starts music, and opens
 * the tutorial while the best score is below the medium limit; otherwise it restarts the game.
 */
using UnityEngine;

public class Intro : MonoBehaviour {

	public void Awake() {
		GetComponent<Canvas>().worldCamera = Camera.main;
	}

	public void HandleIntroExplosion() {
		SoundManager.instance.PlayEvent(SoundEventId.CUTSCENE_EXPLOSION);
	}

	public void HandleIntroEnd() {
		Destroy(gameObject);
        SoundManager.instance.PlayMusic("bg1".GetHashCode());

        if (Game.GetInstance().difficultyLimits.medium > Score.GetBest())
            FindObjectOfType<Tutorial>().Enter();
        else
            Game.GetInstance().Restart();
	}

}

/*
 * Plays each listed movie full screen in order, then deactivates its GameObject. If sound was on,
 * it is toggled off during playback and back on afterwards.
 */
using UnityEngine;
using System.Collections;

public class SplashVideos : MonoBehaviour {
	
	public string [] movies;
	public Color bgColor;
	public FullScreenMovieControlMode controlMode;
	public FullScreenMovieScalingMode scaleMode;
	public Sprite webSprite;
	
	public static bool ended = false;
	
	float yieldTime = 0.05f;
	
	void Start () {
		StartCoroutine (PlayMovies());
	}
	
	IEnumerator PlayMovies (){
		
		// A missing SoundManager counts as muted, so Toggle is never called on it.
		bool mute = (SoundManager.instance == null)?true:SoundManager.instance.IsMute;
		
		if (!mute) {
			SoundManager.instance.Toggle ();
		}
		
		for(int i =0;i<movies.Length;i++){
			Handheld.PlayFullScreenMovie (movies[i],bgColor, controlMode, scaleMode);
			// Waits briefly between movies before starting the next one.
			yield return new WaitForSeconds(yieldTime);
		}
		gameObject.SetActive(false);
		
		if (!mute) {
			SoundManager.instance.Toggle ();
		}
	}
}

using UnityEngine;

public class gamesound : MonoBehaviour {
    private AudioSource aS;

    /// <summary>
    /// Sound.Init adds to static tables, so a second instance would throw on duplicate ids.
    /// </summary>
    void Awake() {
        Sound.Init();

        aS = GetComponentInChildren<AudioSource>();
    }

    void Update() {
        if(Input.GetKeyDown(KeyCode.S)) {
            aS.PlayEvent(Sound.GetAudioClip("e1"));
        }
    }

}

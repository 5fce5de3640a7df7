using UnityEngine;

public class gamesound : MonoBehaviour {
    private AudioSource aS;

    /// <summary>
    /// Sound.Init reads the static tables only once, so every instance shares them.
    /// </summary>
    void Awake() {
        Sound.Init();

        aS = GetComponentInChildren<AudioSource>();
    }

    void Update() {
        if(Input.GetKeyDown(KeyCode.S)) {
            aS.PlayEvent(Sound.GetSoundEvent("e1"));
        }
    }

}

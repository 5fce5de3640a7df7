/*
 * Runs a timed tutorial panel: Enter plays the intro animation and resets the countdown,
 * HandleTutorialInEnd starts it, Update plays the outro once time seconds have passed, and
 * HandleTutorialOutEnd restarts the game. The countdown only runs between the two handlers.
 */
using UnityEngine;

public class Tutorial : MonoBehaviour {

    public float time = 5.0f;
    private float tickingTime;
    private bool countTime;

    void Start() {
        // Hides the descendant named web; throws if no such child exists.
        Utils.getChildByNameRecursively(transform,"web").gameObject.SetActive(false);
    }

    public void Enter() {
        GetComponent<Animator>().Play("tutorial_in");
        tickingTime = time;
        countTime = false;
    }

    void Update() {
        if(!countTime)
            return;

        tickingTime -= Time.deltaTime;

        // Clearing countTime makes the outro play once and stops ticking until the next intro
        // ends.
        if(tickingTime < 0.0f) {
            GetComponent<Animator>().Play("tutorial_out");
            countTime = false;
        }
    }

    public void HandleTutorialInEnd() {
        countTime = true;
    }

    public void HandleTutorialOutEnd() {
        Game.GetInstance().Restart();
        countTime = false;
    }
}

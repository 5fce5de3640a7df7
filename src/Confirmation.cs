/*
 * Shows one modal confirmation panel through static Enter calls, storing the callbacks on the
 * scene instance set in Start. onScreenStatus is 0 when hidden, 1 on the frame after Enter, and 2
 * while Escape is accepted as cancel. The confirm and cancel handlers run their callback, play a
 * tap sound and play the exit animation.
 */
using UnityEngine;
using UnityEngine.UI;

public class Confirmation : MonoBehaviour
{
    private static Confirmation instance;
    private Animator animator;
    private Delegate0 onConfirm;
    private Delegate0 onCancel;
    private Text title;
    private Text msg;

    private static int onScreenStatus;

    public static bool onScreen()
    {
        return onScreenStatus > 0;
    }

    void Start ()
    {
        instance = this;
        animator = GetComponent<Animator>();
        title = Utils.getChildByNameRecursively(transform, "confirmation_title").GetComponent<Text>();
        msg = Utils.getChildByNameRecursively(transform, "confirmation_text").GetComponent<Text>();
        onScreenStatus = 0;
    }

    public static void Enter(string title, string msg, Delegate0 onConfirm, Delegate0 onCancel = null)
    {
        instance.title.text = title;
        instance.msg.text = msg;
        instance.onConfirm = onConfirm;
        instance.onCancel = onCancel;
        instance.animator.Play("confirmation_in");
        onScreenStatus = 1;
    }

    /// <summary>
    /// Status 1 delays Escape handling by one frame after Enter, so a key release in that frame
    /// cannot cancel the panel.
    /// </summary>
    void Update()
    {
        switch (onScreenStatus) {
            case 1:
            onScreenStatus = 2;
            break;

            case 2:
            if (Input.GetKeyUp(KeyCode.Escape)) {
                HandleCancel();
            }
            break;
        }
    }

    public void HandleConfirmation()
    {
        onConfirm();
        SoundManager.instance.PlayEvent(SoundEventId.TAP_PLAYBUTTON);
        HandleButtonCommon();
    }

    public void HandleCancel()
    {
        // onCancel defaults to null in Enter, so it is checked before being called.
        if (onCancel != null) {
            onCancel();
        }
        SoundManager.instance.PlayEvent(SoundEventId.TAP_BUTTON);
        HandleButtonCommon();
    }

    private void HandleButtonCommon()
    {
        instance.animator.Play("confirmation_out");
        onScreenStatus = 0;
    }
}

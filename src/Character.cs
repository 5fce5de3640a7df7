/*
 * Moves the player sideways between three columns from left and right input, keeping the tray's
 * Stack column in step. Each frame Update reads the input handler unless cancelInput is set, and
 * starts a slide through SideMove. It then eases the transform toward newPos until the
 * interpolation time reaches 1. The animator's status integer mirrors the column, and Lose sets it
 * to -1.
 */
using System.Collections;
using UnityEngine;

public class Character : MonoBehaviour
{
    public float moveQty;
    public float moveFactor;
    [HideInInspector]
    public Stack stack;
    [HideInInspector]
    public bool moving;
    [HideInInspector]
    public bool cancelInput;

    private Transform transform;
    private Transform itemTransform;

    private bool right;
    private bool left;

    private float time;

    private Vector3 newPos;
    private Vector3 startingPos;
    private Animator animator;
    private int statusID;
    private int idleHash;

    void Start()
    {
        animator = GetComponentInChildren<Animator>();
        statusID = Animator.StringToHash("status");
        idleHash = Animator.StringToHash("idle");
    }

    void Awake()
    {
        transform = base.transform;
        Transform tray = transform.Find("root").Find("tray");
        stack = tray.GetComponentInChildren<Stack>();
        startingPos = newPos = transform.position;
    }

    void Update()
    {
        if (!cancelInput)
        {
            right = Game.GetInstance().GetInputHandler().IsRight();
            left = Game.GetInstance().GetInputHandler().IsLeft();

            // Columns run from 0 to 2, and a new move is refused while the previous slide is still
            // running.
            if (right && !moving && stack.column < 2)
            {
                SideMove(+1);
            }
            else if (left && !moving && stack.column > 0)
            {
                SideMove(-1);
            }
            animator.SetInteger(statusID, stack.column);

        }
        if (moving)
        {
            // time grows by deltaTime times moveFactor and also serves as the Lerp factor from the
            // current position, so the slide eases out; e.g. moveFactor 4 at 60 fps finishes after
            // about 15 frames.
            if (time < 1f)
            {
                time += Time.deltaTime * moveFactor;
                transform.position = Vector3.Lerp(transform.position, newPos, time);
            }
            else
            {
                time = 1f;
                moving = false;
                transform.position = newPos;
            }
        }
    }

    public void Lose()
    {
        animator.SetInteger(statusID, -1);
    }
        
    private void SideMove(int sideOffset)
    {
        stack.column += sideOffset;
        // Clamping keeps x between -moveQty and moveQty, the left and right column positions Game
        // also uses.
        newPos.x = Mathf.Clamp(newPos.x + moveQty * sideOffset, -moveQty, moveQty);
        time = 0f;
        moving = true;
    }

    /// <summary>
    /// Puts the character back in the centre column at its starting position and plays idle,
    /// cancelling any slide in progress.
    /// </summary>
    public void ResetPosition()
    {
        transform.position = newPos = startingPos;
        stack.column = 1;
        animator.SetInteger(statusID, stack.column);
        animator.Play(idleHash);
        moving = false;
    }
}

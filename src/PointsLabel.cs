/*
 * Plays a score pop animation and recycles the pooled parent.
 */
using UnityEngine;

public class PointsLabel : MonoBehaviour
{
    public void Show()
    {
        Animator animator = GetComponent<Animator>();
        if (!animator.enabled)
        {
            animator.enabled = true;
        }
        animator.Play("itemScore_in");
        // A zero-time update applies the first frame immediately.
        animator.Update(0.0f);
    }

    public void Recycle()
    {
        transform.parent.gameObject.GetComponent<Poolable>().Recycle();
    }
}

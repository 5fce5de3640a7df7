/*
 * Extension helpers to play an Animator state at once and to hide a behaviour's object.
 */
using UnityEngine;

public static class MonoBehaviourExtensions
{
    public static void PlayAnimation(this MonoBehaviour behaviour, string animationName, bool forceUpdate = false)
    {
        Animator animator = behaviour.GetComponent<Animator>();
        animator.Play(animationName);
        // A zero-time update applies the new state in the same frame instead of the next.
        animator.Update(0);
    }

    public static void DeactiveGameObject(this MonoBehaviour behaviour)
    {
        behaviour.gameObject.SetActive(false);
    }
}

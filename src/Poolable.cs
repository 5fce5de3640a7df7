/*
 * Added to each pooled copy by GameObjectPool. It links the object to its pool and holds an
 * optional callback run when it is recycled.
 */
using UnityEngine;

public class Poolable : MonoBehaviour 
{
	[HideInInspector]
	public GameObjectPool pool = null;

    [HideInInspector]
    public Delegate0 recycleCallback = null;

	public void Recycle()
	{
        pool.Recycle(gameObject);
	}

    /// <summary>
    /// Called by the pool after the object is deactivated.
    /// </summary>
    public void OnRecycle()
    {
        if (recycleCallback != null)
            recycleCallback();
    }
}

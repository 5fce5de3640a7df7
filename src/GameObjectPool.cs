/*
 * Fixed-size pool of inactive prefab copies, handed out and taken back like a stack.
 */
using UnityEngine;
using System;


[Serializable]
public class GameObjectPool 
{
	/// <summary>
	/// Prefab and amount can be set in the inspector or by Initialize. Awake must run before
	/// Create.
	/// </summary>
	public GameObject prefab = null;
	public int amount = 10;

	private GameObject[] objects;
	/// <summary>
	/// Counts objects in use. Slots below it are handed out, and slots from it up are free.
	/// </summary>
	private int index;

	public void Initialize(GameObject prefab, int amount)
	{
		this.prefab = prefab;
		this.amount = amount;

		Awake ();
	}

	/// <summary>
	/// Each copy gets a Poolable pointing back at this pool, which is how RecycleGameObject finds
	/// the right pool.
	/// </summary>
	public void Awake()
	{
		objects = new GameObject[amount];

		for (int i = 0; i < amount; i++) 
		{
			objects[i] = GameObject.Instantiate (prefab);
			objects[i].AddComponent<Poolable>().pool = this;
			objects[i].SetActive (false);
		}
	}

	/// <summary>
	/// Returns null, rather than growing the pool, once all amount objects are out.
	/// </summary>
	public GameObject Create()
	{
		if (index >= amount)
		{
			return null;
		}

		GameObject go = objects[index];
		go.SetActive(true);

		index ++;

		return go;
	}

	public ComponentType CreateAndGet<ComponentType>() where ComponentType : MonoBehaviour
	{
		GameObject go = Create();

		if (!go)
		{
			return null;
		}
		return go.GetComponent<ComponentType>();
	}

	/// <summary>
	/// The returned object goes into the slot just freed, whichever slot it came from. With nothing
	/// handed out, the call does nothing.
	/// </summary>
	public void Recycle(GameObject go)
	{
		if (index > 0) {
			index--;

			go.SetActive (false);
            go.GetComponent<Poolable>().OnRecycle();
			objects [index] = go;
		}
	}

	public bool isEmpty()
	{
		return index == amount;
	}

	/// <summary>
	/// With amount 10 and 3 in use, the count shown is 7.
	/// </summary>
	public override string ToString ()
	{
		return prefab.name + "Pool count = " + (amount - index);
	}

    public static void RecycleGameObject(GameObject gameObject)
    {
        Poolable poolable = gameObject.GetComponent<Poolable>();
        poolable.pool.Recycle(gameObject);
    }

    public GameObject[] getObjects()
    {
        return objects;
    }
}

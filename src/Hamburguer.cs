/*
 * Places a recipe model under this object at startPos; SetPositions needs modelInstance assigned
 * first, and Clean detaches and destroys it.
 */
using UnityEngine;

public class Hamburguer : MonoBehaviour
{
    public GameObject defaultBurguer;
    public float speed;
    public Vector3 finalPos;
    [HideInInspector]
    public GameObject modelInstance;
    [HideInInspector]
    public Vector3 startPos;
    /// <summary>
    /// Caches the transform, hiding the inherited property.
    /// </summary>
    private Transform transform;

    void Awake()
    {
        transform = base.transform;
    }

    public void SetPositions()
    {
        transform.position = startPos;
        modelInstance.transform.position = transform.position;
        modelInstance.transform.parent = transform;
    }

    private void Clean()
    {
        modelInstance.transform.parent = null;
        Destroy(modelInstance);
    }
}

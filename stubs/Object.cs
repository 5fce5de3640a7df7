// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform): only what the game scripts and the host call, doing the plain thing.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] string objectName = string.Empty;
        [NonSerialized] internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        public static implicit operator bool(Object o)
        {
            return !ReferenceEquals(o, null) && !o.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = !a, bNull = !b;
            if (aNull || bNull)
                return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : other == null && !this;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            Player.Destroy(obj);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Player.Clone(original);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            T[] all = FindObjectsOfType<T>();
            return all.Length > 0 ? all[0] : null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (GameObject go in Player.AllObjects())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is T t)
                            found.Add(t);
            return found.ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        [NonSerialized] internal List<Component> components = new List<Component>();
        [NonSerialized] bool active = true;
        public string tag = "Untagged";

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Player.Register(this);
        }

        public Transform transform { get; internal set; }

        public GameObject gameObject { get { return this; } }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (active == value)
                return;
            // Changing the active state here sends no OnDisable or OnEnable, whereas Unity sends
            // them to the object's enabled behaviours.
            active = value;
            if (value && activeInHierarchy)
                Player.Wake(this);
        }

        internal void SetActiveSilently()
        {
            active = true;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(System.Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            Serialization.FillDefaults(c);
            Attach(c);
            return c;
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            Player.Register(c);
            if (transform != null && activeInHierarchy)
                Player.Wake(this);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T t)
                    return t;
            return default(T);
        }

        public T GetComponentInChildren<T>()
        {
            T own = GetComponent<T>();
            if (own != null)
                return own;
            foreach (Transform child in transform)
            {
                if (!child.gameObject.activeSelf)
                    continue;
                T found = child.gameObject.GetComponentInChildren<T>();
                if (found != null)
                    return found;
            }
            return default(T);
        }

        /// <summary>Active objects only, by name or by a '/' path from a root object.</summary>
        public static GameObject Find(string name)
        {
            string[] parts = name.Trim('/').Split('/');
            foreach (GameObject go in Player.AllObjects())
            {
                if (!go.activeInHierarchy || go.name != parts[0] || (parts.Length > 1 && go.transform.parent != null))
                    continue;
                Transform found = parts.Length > 1 ? go.transform.Find(string.Join("/", parts, 1, parts.Length - 1)) : go.transform;
                if (found != null && found.gameObject.activeInHierarchy)
                    return found.gameObject;
            }
            return null;
        }
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject owner;

        public GameObject gameObject { get { return owner; } internal set { owner = value; } }

        public Transform transform { get { return owner.transform; } }

        public override string name { get { return owner.name; } set { owner.name = value; } }

        public T GetComponent<T>()
        {
            return owner.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return owner.GetComponentInChildren<T>();
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// This is a plain field here, so turning it off or on sends no OnDisable or OnEnable,
        /// unlike Unity's enabled property.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken;
        [NonSerialized] internal bool started;

        /// <summary>Calls the named method after that much game time.</summary>
        public void Invoke(string methodName, float time)
        {
            Player.Invoke(this, methodName, time);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Player.StartCoroutine(this, routine);
        }
    }

    public enum Space { World, Self }

    public class Transform : Component, IEnumerable
    {
        [NonSerialized] Transform parentTransform;
        [NonSerialized] internal List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Vector3 position
        {
            // The world position here is only the parent's position plus the local offset; unlike
            // Unity, parent rotation and scale play no part, so a child of a rotated or scaled
            // parent sits elsewhere than it would in Unity.
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        /// <summary>Setting the parent keeps the world position.</summary>
        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value); }
        }

        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            if (parentTransform != null)
                parentTransform.children.Remove(this);
            parentTransform = newParent;
            if (newParent != null)
                newParent.children.Add(this);
            position = world;
            if (gameObject.activeInHierarchy)
                Player.Wake(gameObject);
        }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        /// <summary>A child path, inactive children included.</summary>
        public Transform Find(string path)
        {
            Transform current = this;
            foreach (string part in path.Split('/'))
            {
                Transform next = null;
                foreach (Transform child in current.children)
                    if (child.name == part)
                    {
                        next = child;
                        break;
                    }
                if (next == null)
                    return null;
                current = next;
            }
            return current;
        }

        public IEnumerator GetEnumerator()
        {
            return new List<Transform>(children).GetEnumerator();
        }

        public void Rotate(Vector3 eulers)
        {
            rotation = new Quaternion(rotation.eulerAngles + eulers);
        }

        public void Rotate(float x, float y, float z, Space relativeTo)
        {
            // relativeTo is ignored here and both spaces add the angles the same way, whereas
            // Unity turns about world axes for Space.World and local axes for Space.Self.
            Rotate(new Vector3(x, y, z));
        }
    }

    public class Coroutine { }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class ScriptableObject : Object { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height) { }
    }
}

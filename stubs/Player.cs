// Stand-in for the Unity player loop: it keeps the scene's objects, wakes and starts behaviours,
// runs one frame at a time (physics, Start, Update, Invoke, coroutines, animation events, then the
// frame's Destroy calls) and clones objects for Instantiate. The host drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Player
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Component> components = new List<Component>();
        static readonly List<Object> toDestroy = new List<Object>();
        static readonly List<Timer> timers = new List<Timer>();

        class Timer
        {
            public MonoBehaviour owner;
            public string method;
            public IEnumerator routine;
            public float due;
        }

        /// <summary>Set by Application.Quit; the host stops after the frame.</summary>
        public static bool QuitRequested { get; internal set; }

        internal static void Register(GameObject go)
        {
            objects.Add(go);
        }

        internal static void Register(Component c)
        {
            components.Add(c);
        }

        /// <summary>Live objects in creation order.</summary>
        public static List<GameObject> AllObjects()
        {
            return objects.FindAll(go => !go.destroyed);
        }

        /// <summary>Live components of a type in creation order.</summary>
        public static List<T> All<T>() where T : Component
        {
            List<T> found = new List<T>();
            foreach (Component c in components)
                if (c is T t && !c.destroyed)
                    found.Add(t);
            return found;
        }

        /// <summary>Awake for every component of an active object and its active children.</summary>
        internal static void Wake(GameObject go)
        {
            if (!go.activeInHierarchy)
                return;
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour b && !b.awoken && go.activeInHierarchy)
                {
                    b.awoken = true;
                    // No OnEnable follows Awake here, whereas Unity sends OnEnable to an enabled
                    // behaviour right after its Awake.
                    Call(b, "Awake");
                }
                else if (c is Animator a)
                    a.OnEnabled();
            }
            foreach (Transform child in go.transform)
                Wake(child.gameObject);
        }

        /// <summary>One frame of 1/60 s.</summary>
        public static void Frame()
        {
            Time.time += Time.deltaTime;

            foreach (Rigidbody2D body in All<Rigidbody2D>())
                if (body.gameObject.activeInHierarchy)
                    body.Step(Time.deltaTime);

            // Each frame sends only Start and Update; Unity's loop also sends FixedUpdate and
            // LateUpdate, which this stub never calls.
            List<MonoBehaviour> behaviours = All<MonoBehaviour>();
            foreach (MonoBehaviour b in behaviours)
                if (Runs(b) && !b.started)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            foreach (MonoBehaviour b in behaviours)
                if (Runs(b) && b.started)
                    Call(b, "Update");

            foreach (Timer t in timers.ToArray())
            {
                if (t.owner.destroyed || (t.routine != null && !t.owner.gameObject.activeInHierarchy))
                    timers.Remove(t);
                else if (Time.time >= t.due - 0.0001f)
                {
                    timers.Remove(t);
                    if (t.routine == null)
                        Call(t.owner, t.method);
                    else
                        Step(t.owner, t.routine);
                }
            }

            foreach (Animator a in All<Animator>())
                if (a.enabled && a.gameObject.activeInHierarchy)
                    a.Update(Time.deltaTime);

            EndOfFrame();
        }

        static bool Runs(MonoBehaviour b)
        {
            return !b.destroyed && b.awoken && b.enabled && b.gameObject.activeInHierarchy;
        }

        internal static void Destroy(Object obj)
        {
            if (obj && !toDestroy.Contains(obj))
                toDestroy.Add(obj);
        }

        static void EndOfFrame()
        {
            Object[] pending = toDestroy.ToArray();
            toDestroy.Clear();
            foreach (Object obj in pending)
            {
                if (obj is GameObject go)
                {
                    if (go.transform.parent != null)
                        go.transform.parent.children.Remove(go.transform);
                    DestroyTree(go);
                }
                else if (obj is Component c && !c.destroyed)
                {
                    c.gameObject.components.Remove(c);
                    DestroyComponent(c);
                }
            }
            objects.RemoveAll(o => o.destroyed);
            components.RemoveAll(c => c.destroyed);
        }

        static void DestroyTree(GameObject go)
        {
            foreach (Transform child in go.transform)
                DestroyTree(child.gameObject);
            foreach (Component c in go.components)
                DestroyComponent(c);
            go.destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour b && b.awoken)
                Call(b, "OnDestroy");
            c.destroyed = true;
        }

        internal static void Invoke(MonoBehaviour owner, string method, float seconds)
        {
            timers.Add(new Timer { owner = owner, method = method, due = Time.time + seconds });
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            // The first step runs even when the owner's object is inactive, whereas Unity refuses
            // to start a coroutine on an inactive object and logs an error.
            Step(owner, routine);
            return new Coroutine();
        }

        /// <summary>Runs a coroutine to its next yield and schedules the step after it.</summary>
        static void Step(MonoBehaviour owner, IEnumerator routine)
        {
            bool more;
            try
            {
                more = routine.MoveNext();
            }
            catch (Exception e)
            {
                Report(e);
                return;
            }
            if (more)
            {
                WaitForSeconds wait = routine.Current as WaitForSeconds;
                float due = Time.time + (wait != null ? wait.seconds : Time.deltaTime);
                timers.Add(new Timer { owner = owner, routine = routine, due = due });
            }
        }

        /// <summary>Sends the quit message to every behaviour.</summary>
        public static void Quit()
        {
            foreach (MonoBehaviour b in All<MonoBehaviour>())
                if (b.awoken)
                    Call(b, "OnApplicationQuit");
            PlayerPrefs.Save();
        }

        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        /// <summary>Calls a method by name, private or public, on the behaviour; false if it has none.</summary>
        public static bool Call(MonoBehaviour target, string method, params object[] args)
        {
            string key = target.GetType().FullName + "." + method + "/" + args.Length;
            if (!methods.TryGetValue(key, out MethodInfo found))
            {
                for (System.Type t = target.GetType(); found == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (m.Name == method && m.GetParameters().Length == args.Length)
                            found = m;
                methods[key] = found;
            }
            if (found == null)
                return false;
            try
            {
                if (found.Invoke(target, args) is IEnumerator routine)
                    target.StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException);
            }
            return true;
        }

        /// <summary>As the engine does, a script's exception is logged and the frame goes on.</summary>
        public static void Report(Exception e)
        {
            Console.WriteLine("Exception: " + e);
        }

        /// <summary>Instantiate: the object and its children with every component's fields.</summary>
        internal static Object Clone(Object original)
        {
            GameObject source = original is Component c ? c.gameObject : (GameObject)original;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(source, map);
            copy.name = source.name + "(Clone)";
            copy.transform.localPosition = source.transform.position;
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component from && !(from is Transform))
                    Serialization.CopyFields(from, (Component)pair.Value, map);
            if (copy.activeSelf)
                Wake(copy);
            return map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name);
            copy.SetActive(false);
            copy.tag = source.tag;
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.rotation = source.transform.rotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components)
            {
                if (c is Transform)
                    continue;
                Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
                cc.gameObject = copy;
                copy.components.Add(cc);
                Register(cc);
                map[c] = cc;
            }
            foreach (Transform child in source.transform)
            {
                GameObject childCopy = CloneTree(child.gameObject, map);
                childCopy.transform.SetParent(copy.transform);
                childCopy.transform.localPosition = child.localPosition;
            }
            if (source.activeSelf)
                copy.SetActiveSilently();
            return copy;
        }
    }
}

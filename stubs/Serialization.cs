// Stand-in for the Unity serializer's part at run time: a new component's serialized lists, arrays
// and [Serializable] classes start empty rather than null, and Instantiate copies every field, pointing
// references inside the cloned tree (delegate targets included) at the clones.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    static class Serialization
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        static IEnumerable<FieldInfo> AllFields(System.Type type)
        {
            for (System.Type t = type; t != null && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Fields))
                    if (!f.IsDefined(typeof(NonSerializedAttribute)))
                        yield return f;
        }

        static bool IsSerializableClass(System.Type t)
        {
            return t.IsClass && !t.IsAbstract && t.IsDefined(typeof(SerializableAttribute), false) && t != typeof(string)
                && !typeof(Delegate).IsAssignableFrom(t) && !typeof(Object).IsAssignableFrom(t);
        }

        internal static void FillDefaults(object target)
        {
            foreach (FieldInfo f in AllFields(target.GetType()))
            {
                if (!f.IsPublic || f.GetValue(target) != null)
                    continue;
                System.Type t = f.FieldType;
                if (t.IsArray)
                    f.SetValue(target, Array.CreateInstance(t.GetElementType(), 0));
                else if ((t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) || IsSerializableClass(t))
                {
                    object value = Activator.CreateInstance(t, true);
                    FillDefaults(value);
                    f.SetValue(target, value);
                }
            }
        }

        /// <summary>
        /// Unity's Instantiate carries over only serialized fields and leaves private fields
        /// without SerializeField at their defaults; this copies every instance field not marked
        /// NonSerialized, private ones included.
        /// </summary>
        internal static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in AllFields(from.GetType()))
                f.SetValue(to, CloneValue(f.GetValue(from), map));
        }

        static object CloneValue(object value, Dictionary<Object, Object> map)
        {
            if (value == null || value is string || value.GetType().IsValueType)
                return value;
            if (value is Object o)
                return map.TryGetValue(o, out Object clone) ? clone : o;
            if (value is Delegate d)
            {
                Delegate result = null;
                foreach (Delegate single in d.GetInvocationList())
                    result = Delegate.Combine(result, single.Target is Object target && map.TryGetValue(target, out Object clonedTarget)
                        ? Delegate.CreateDelegate(d.GetType(), clonedTarget, single.Method) : single);
                return result;
            }
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                    copy.SetValue(CloneValue(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                    copy.Add(CloneValue(item, map));
                return copy;
            }
            if (IsSerializableClass(value.GetType()))
            {
                object copy = RuntimeHelpers.GetUninitializedObject(value.GetType());
                CopyFields(value, copy, map);
                return copy;
            }
            return value;
        }
    }
}

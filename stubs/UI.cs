// Stand-in for the engine's UI and event types (UnityEngine.UI, UnityEngine.Events), the
// placeholders that give UnityEngine.EventSystems and UnityEngine.SocialPlatforms(.GameCenter)
// a type each, the Upsight SDK (prints what it is given) and ArabicSupport's ArabicFixer.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public class UnityEvent
    {
        List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }

        public void RemoveAllListeners() { listeners.Clear(); }

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray())
                call();
        }
    }

    [Serializable]
    public class UnityEvent<T0>
    {
        List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in listeners.ToArray())
                call(arg0);
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Text : Behaviour
    {
        public string text = string.Empty;
        public Font font;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public float alpha = 1f;

        /// <summary>Stores the alpha it fades to.</summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            // The alpha is set at once and duration is ignored, whereas Unity fades over the
            // duration.
            this.alpha = alpha;
        }
    }

    public class Button : Behaviour
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent { }

        public bool interactable = true;
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Toggle : Behaviour
    {
        [Serializable]
        public class ToggleEvent : UnityEvent<bool> { }

        bool on = true;
        public ToggleEvent onValueChanged = new ToggleEvent();

        /// <summary>A change invokes onValueChanged.</summary>
        public bool isOn
        {
            get { return on; }
            set
            {
                if (on == value)
                    return;
                on = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class Slider : Behaviour
    {
        /// <summary>
        /// Unity's Slider clamps to its minValue..maxValue, 0..1 by default; this stub has only the
        /// fixed 0..1 range.
        /// </summary>
        float current;

        /// <summary>Kept within 0..1.</summary>
        public float value { get { return current; } set { current = Mathf.Clamp(value, 0f, 1f); } }
    }

    public class GraphicRaycaster : Behaviour { }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour { }
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
    public class GameCenterPlatform { }
}

/// <summary>Stand-in for the Upsight SDK: its calls print what they were given.</summary>
public static class Upsight
{
    public static void init(string appToken, string appSecret, object listener)
    {
        Console.WriteLine("upsight: init(" + appToken + ")");
    }

    public static void requestAppOpen()
    {
        Console.WriteLine("upsight: requestAppOpen()");
    }

    public static void registerForPushNotifications()
    {
        Console.WriteLine("upsight: registerForPushNotifications()");
    }
}

namespace ArabicSupport
{
    /// <summary>Stand-in for ArabicFixer: returns the text unchanged.</summary>
    public static class ArabicFixer
    {
        public static string Fix(string text)
        {
            return text;
        }
    }
}

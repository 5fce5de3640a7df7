// Stand-in for the engine's device side: Time (a fixed 1/60 s frame), Screen, Input (set by the host
// for one frame), Application (an Android build), Debug, Handheld's movie player and the Android
// Java bridge, which prints what it is asked to do.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get { return 1f / 60f; } }
        public static float time { get; internal set; }
    }

    public static class Screen
    {
        public static int width { get { return 720; } }
        public static int height { get { return 1280; } }
    }

    public enum KeyCode { A, D, P, S, Escape, Return, LeftArrow, RightArrow }

    public enum TouchPhase { Began, Ended }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    /// <summary>The host sets one frame's input, then clears it.</summary>
    public static class Input
    {
        public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
        public static bool mouseDown, mouseUp;
        public static Vector3 mousePosition;
        public static Touch[] touches = new Touch[0];

        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
        public static int touchCount { get { return touches.Length; } }
        public static Touch GetTouch(int index) { return touches[index]; }

        public static void Clear()
        {
            keysDown.Clear();
            keysUp.Clear();
            mouseDown = mouseUp = false;
            touches = new Touch[0];
        }
    }

    public enum RuntimePlatform { Android }

    public static class Application
    {
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

        public static int targetFrameRate { get; set; }

        /// <summary>The folder that holds Resources/; relative plain paths given to WWW start here.</summary>
        public static string dataPath { get; set; } = AppContext.BaseDirectory;

        /// <summary>The host's data folder for saves and downloads.</summary>
        public static string persistentDataPath { get; set; } = Path.Combine(Directory.GetCurrentDirectory(), "data");

        public static void OpenURL(string url)
        {
            Console.WriteLine("open url: " + url);
        }

        public static void Quit()
        {
            Player.QuitRequested = true;
        }
    }

    public static class Debug
    {
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
        public static void LogFormat(string format, params object[] args) { Console.WriteLine(string.Format(CultureInfo.InvariantCulture, format, args)); }
    }

    public enum FullScreenMovieControlMode { Hidden }

    public enum FullScreenMovieScalingMode { AspectFit }

    public static class Handheld
    {
        public static void PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode)
        {
            Console.WriteLine("movie: " + path);
        }
    }

    /// <summary>The Android activity and the ad SDK's Java side: calls are printed, answers are empty.</summary>
    public class AndroidJavaObject
    {
        public void Call(string methodName, params object[] args)
        {
            Console.WriteLine("android: " + methodName + "(" + string.Join(", ", args.Select(a => Convert.ToString(a, CultureInfo.InvariantCulture))) + ")");
        }

        /// <summary>A stand-in object where T is one, else default(T), so an ad is never ready.</summary>
        public T Call<T>(string methodName, params object[] args)
        {
            Call(methodName, args);
            return Answer<T>();
        }

        public T GetStatic<T>(string fieldName)
        {
            return Answer<T>();
        }

        static T Answer<T>()
        {
            return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject() : default(T);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { }
    }
}

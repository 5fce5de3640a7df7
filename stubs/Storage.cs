// Stand-in for the engine's storage: Resources (files under the Resources folder, loaded by path
// without extension), PlayerPrefs (one file in the data folder) and WWW (reads local files; a remote
// URL never answers, as there is no network).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        /// <summary>.txt, .csv and .html give a TextAsset; .json the ScriptableObject its "class"
        /// names; .ttf, .wav and .png a blank Font, AudioClip or Sprite. Missing gives null.</summary>
        public static Object Load(string path)
        {
            if (loaded.TryGetValue(path, out Object cached))
                return cached;
            string basePath = Path.Combine(Application.dataPath, "Resources", path);
            string file = new[] { ".txt", ".csv", ".html", ".json", ".ttf", ".wav", ".png" }.Select(e => basePath + e).FirstOrDefault(File.Exists);
            if (file == null)
                return null;
            Object asset;
            switch (Path.GetExtension(file))
            {
                case ".json": asset = FromJson(File.ReadAllText(file)); break;
                case ".ttf": asset = new Font(); break;
                case ".wav": asset = new AudioClip(); break;
                case ".png": asset = new Sprite(); break;
                default: asset = new TextAsset { text = File.ReadAllText(file) }; break;
            }
            asset.name = Path.GetFileName(path);
            loaded[path] = asset;
            return asset;
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path) as T;
        }

        public static Object Load(string path, System.Type type)
        {
            Object asset = Load(path);
            return asset != null && type.IsInstanceOfType(asset) ? asset : null;
        }

        /// <summary>
        /// Does nothing in this stub. Unity's UnloadUnusedAssets frees unreferenced assets and
        /// returns an AsyncOperation, whereas here every loaded asset stays in the cache for the
        /// whole run.
        /// </summary>
        public static void UnloadUnusedAssets() { }

        static Object FromJson(string json)
        {
            JsonElement root = JsonDocument.Parse(json).RootElement;
            string className = root.GetProperty("class").GetString();
            System.Type type = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes())
                .First(t => t.Name == className && typeof(ScriptableObject).IsAssignableFrom(t));
            return (Object)FromJson(root, type);
        }

        static object FromJson(JsonElement e, System.Type type)
        {
            if (type == typeof(string))
                return e.GetString();
            if (type.IsEnum)
                return Enum.Parse(type, e.GetString());
            if (type.IsPrimitive)
                return Convert.ChangeType(e.GetDouble(), type);
            if (type.IsArray)
            {
                Array array = Array.CreateInstance(type.GetElementType(), e.GetArrayLength());
                int i = 0;
                foreach (JsonElement item in e.EnumerateArray())
                    array.SetValue(FromJson(item, type.GetElementType()), i++);
                return array;
            }
            // As the engine's serializer, a class without a parameterless constructor is made without one.
            object value = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, System.Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(type, true) : RuntimeHelpers.GetUninitializedObject(type);
            foreach (JsonProperty p in e.EnumerateObject())
            {
                var field = type.GetField(p.Name);
                if (field != null)
                    field.SetValue(value, FromJson(p.Value, field.FieldType));
            }
            return value;
        }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, JsonElement> stored;
        static string loadedFrom;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        /// <summary>Loaded on first use, and again when the data folder changes.</summary>
        static Dictionary<string, JsonElement> Values
        {
            get
            {
                if (stored == null || loadedFrom != FilePath)
                {
                    loadedFrom = FilePath;
                    stored = File.Exists(FilePath)
                        ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath))
                        : new Dictionary<string, JsonElement>();
                }
                return stored;
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values.TryGetValue(key, out JsonElement v) && v.ValueKind == JsonValueKind.Number ? v.GetInt32() : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = JsonSerializer.SerializeToElement(value);
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Values.TryGetValue(key, out JsonElement v) && v.ValueKind == JsonValueKind.String ? v.GetString() : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Values[key] = JsonSerializer.SerializeToElement(value);
        }

        /// <summary>
        /// Here only this call writes the file, so values set after the last Save are lost when the
        /// process ends; Unity also writes PlayerPrefs when the application quits.
        /// </summary>
        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
        }
    }

    public class WWW : IDisposable
    {
        public string url { get; private set; }
        public bool isDone { get; private set; }
        public float progress { get { return isDone ? 1f : 0f; } }
        public string text { get; private set; } = string.Empty;
        public string error { get; private set; }

        /// <summary>A file:// URL or a plain path (relative to Application.dataPath) is read at once.</summary>
        public WWW(string url)
        {
            // Unity's WWW loads in the background and is polled or yielded on. Here a local file
            // is read inside the constructor, so isDone is already true on return, and a remote
            // URL leaves isDone false permanently.
            this.url = url;
            string path = url.StartsWith("file://") ? url.Substring("file://".Length) : url;
            if (path.Contains("://"))
            {
                error = "no network: " + url;
                return;
            }
            path = Path.Combine(Application.dataPath, path);
            isDone = true;
            if (File.Exists(path))
                text = File.ReadAllText(path);
            else
                error = "file not found: " + url;
        }

        public void Dispose() { }
    }
}

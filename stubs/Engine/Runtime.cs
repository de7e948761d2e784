// Stand-in for Unity's runtime services: Time (driven by EngineLoop.Frame), Input axes set by the
// start, Application, SystemInfo, Screen, PlayerPrefs kept in a file, Resources reading a folder
// (text files as TextAsset, blank placeholders for art, prefabs the start registers), Debug.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; private set; }
        public static float time { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static float timeSinceLevelLoad { get { return time - s_levelLoad; } }
        static float s_levelLoad;

        internal static void Advance(float dt)
        {
            deltaTime = dt;
            time += deltaTime;
            realtimeSinceStartup += dt;
        }

        internal static void LevelLoaded() { s_levelLoad = time; }

        internal static void Reset()
        {
            deltaTime = time = realtimeSinceStartup = s_levelLoad = 0;
        }
    }

    public static class Input
    {
        internal static Dictionary<string, float> axes = new Dictionary<string, float>();

        public static float GetAxis(string axisName)
        {
            return axes.TryGetValue(axisName, out float v) ? v : 0f;
        }

        /// <summary>
        /// The start's keyboard: holds an axis at a value until it is set again.
        /// </summary>
        public static void SetAxis(string axisName, float value) { axes[axisName] = value; }
    }

    public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer, LinuxEditor }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English,
        Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian,
        Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian,
        SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese,
        ChineseSimplified, ChineseTraditional, Unknown
    }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;

        /// <summary>
        /// The device's language: taken from LANG (zh... is Chinese), or set by the start.
        /// </summary>
        public static SystemLanguage systemLanguage =
            (Environment.GetEnvironmentVariable("LANG") ?? "").StartsWith("zh") ? SystemLanguage.ChineseSimplified : SystemLanguage.English;

        public static string version = "1.0.0";

        /// <summary>
        /// The device's own folder: PlayerPrefs and the device id live here.
        /// </summary>
        public static string persistentDataPath = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "unity-standin");

        public static bool isQuitting { get; private set; }

        public static void Quit() { isQuitting = true; }
    }

    public static class SystemInfo
    {
        /// <summary>
        /// Made once per data folder and kept there, so it is stable for the device.
        /// </summary>
        public static string deviceUniqueIdentifier
        {
            get
            {
                Directory.CreateDirectory(Application.persistentDataPath);
                string file = Path.Combine(Application.persistentDataPath, "device-id");
                if (!File.Exists(file))
                    File.WriteAllText(file, Guid.NewGuid().ToString("N"));
                return File.ReadAllText(file).Trim();
            }
        }
    }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> s_values;
        static string s_loadedFrom;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.json"); } }

        static Dictionary<string, string> Values
        {
            get
            {
                if (s_values == null || s_loadedFrom != FilePath)
                {
                    s_loadedFrom = FilePath;
                    s_values = File.Exists(FilePath)
                        ? LitJson.JsonMapper.ToObject<Dictionary<string, string>>(File.ReadAllText(FilePath))
                        : new Dictionary<string, string>();
                }
                return s_values;
            }
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Values.TryGetValue(key, out string v) ? v : defaultValue;
        }

        public static void SetString(string key, string value) { Values[key] = value; }

        public static void DeleteKey(string key) { Values.Remove(key); }

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, LitJson.JsonMapper.ToJson(Values));
        }
    }

    public class TextAsset : Object
    {
        public string text { get; private set; }

        public TextAsset(string text) { this.text = text; }

        public override string ToString() { return text; }
    }

    public static class Resources
    {
        /// <summary>
        /// The folder Resources.Load reads (Unity's Assets/Resources).
        /// </summary>
        public static string root = "Resources";

        static Dictionary<string, Func<GameObject>> s_prefabBuilders = new Dictionary<string, Func<GameObject>>();
        static Dictionary<string, GameObject> s_prefabs = new Dictionary<string, GameObject>();

        /// <summary>
        /// The start registers the prefabs its scenes would hold; each is built once, as an asset.
        /// </summary>
        public static void RegisterPrefab(string path, Func<GameObject> build)
        {
            s_prefabBuilders[path] = build;
            s_prefabs.Remove(path);
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static Object Load(string path, Type type)
        {
            if (s_prefabBuilders.TryGetValue(path, out Func<GameObject> build) && type.IsAssignableFrom(typeof(GameObject)))
            {
                if (!s_prefabs.TryGetValue(path, out GameObject prefab) || prefab.destroyed)
                    s_prefabs[path] = prefab = EngineLoop.BuildAsset(build);
                return prefab;
            }
            if (type.IsAssignableFrom(typeof(TextAsset)))
            {
                string dir = Path.GetDirectoryName(Path.Combine(root, path));
                string name = Path.GetFileName(path);
                string file = Directory.Exists(dir)
                    ? Directory.GetFiles(dir).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == name)
                    : null;
                if (file != null)
                    return new TextAsset(File.ReadAllText(file)) { name = name };
            }
            // Art is not part of the project: a blank placeholder of the asked kind.
            if (typeof(Sprite).IsAssignableFrom(type) || typeof(Font).IsAssignableFrom(type))
            {
                Object art = (Object)Activator.CreateInstance(type, true);
                art.name = Path.GetFileName(path);
                return art;
            }
            return null;
        }
    }

    public static class Debug
    {
        /// <summary>
        /// Where the log goes; the start sends it to standard error.
        /// </summary>
        public static TextWriter writer = Console.Out;

        public static void Log(object message) { writer.WriteLine(message); }
        public static void LogError(object message) { writer.WriteLine("Error: " + message); }
        public static void LogException(Exception e) { writer.WriteLine("Exception: " + e); }
    }
}

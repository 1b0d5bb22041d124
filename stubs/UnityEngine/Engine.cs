// Engine stand-in: Unity's static services (time, application, screen, device, input, saved
// preferences, resources, log, the Android bridge), each as plain as the game's calls need.
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float time;

        /// <summary>A fixed 60 frames a second, scaled by timeScale.</summary>
        public static float deltaTime
        {
            get { return timeScale / 60f; }
        }
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaLocalAreaNetwork
    }

    public static class Application
    {
        public static int targetFrameRate;
        /// <summary>Set by the host to switch the device on or off line.</summary>
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

        /// <summary>At the end of the frame every object not kept is destroyed, the scene is built and woken, then isDone turns true.</summary>
        public static AsyncOperation LoadLevelAsync(string levelName)
        {
            Debug.Log("Loading scene " + levelName);
            return Host.RequestScene(levelName);
        }

        public static void Quit()
        {
            Host.quitRequested = true;
        }
    }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
        public static int sleepTimeout;
        public static bool showCursor = true;
        public static bool lockCursor;
    }

    public static class SystemInfo
    {
        public static bool supportsShadows = true;
        public static string deviceModel = "Stand-in device";
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary
    }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
        public int fingerId { get; set; }
    }

    public enum KeyCode
    {
        Escape,
        H,
        L
    }

    /// <summary>The touches and keys of the current frame, as the host set them.</summary>
    public static class Input
    {
        internal static Touch[] current = new Touch[0];
        internal static HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        static HashSet<KeyCode> down = new HashSet<KeyCode>();
        static HashSet<KeyCode> up = new HashSet<KeyCode>();

        internal static void NextFrame()
        {
            up = down;
            down = pressed;
            pressed = new HashSet<KeyCode>();
        }

        public static int touchCount
        {
            get { return current.Length; }
        }

        public static Touch[] touches
        {
            get { return (Touch[])current.Clone(); }
        }

        public static Touch GetTouch(int index)
        {
            return current[index];
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return up.Contains(key);
        }
    }

    /// <summary>Saved preferences, kept in a file in the working folder so the next start sees them.</summary>
    public static class PlayerPrefs
    {
        const string file = "PlayerPrefs.prefs";
        static Dictionary<string, string> values;

        static Dictionary<string, string> Values()
        {
            if (values == null)
            {
                values = new Dictionary<string, string>();
                if (File.Exists(file))
                    foreach (string line in File.ReadAllLines(file))
                    {
                        string[] parts = line.Split('\t');
                        if (parts.Length == 3)
                            values[parts[0] + "\t" + parts[1]] = parts[2];
                    }
            }
            return values;
        }

        static string Get(string type, string key)
        {
            string value;
            return Values().TryGetValue(type + "\t" + key, out value) ? value : null;
        }

        static void Set(string type, string key, string value)
        {
            Values().Remove("i\t" + key);
            Values().Remove("f\t" + key);
            Values().Remove("s\t" + key);
            Values()[type + "\t" + key] = value;
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> pair in values)
                lines.Add(pair.Key + "\t" + pair.Value);
            File.WriteAllLines(file, lines);
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            string value = Get("i", key);
            return value == null ? defaultValue : int.Parse(value, CultureInfo.InvariantCulture);
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            string value = Get("f", key);
            return value == null ? defaultValue : float.Parse(value, CultureInfo.InvariantCulture);
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Get("s", key) ?? defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Set("i", key, value.ToString(CultureInfo.InvariantCulture));
        }

        public static void SetFloat(string key, float value)
        {
            Set("f", key, value.ToString("R", CultureInfo.InvariantCulture));
        }

        public static void SetString(string key, string value)
        {
            Set("s", key, value.Replace('\t', ' ').Replace('\n', ' '));
        }

        public static void DeleteAll()
        {
            values = new Dictionary<string, string>();
            File.Delete(file);
        }
    }

    public static class Resources
    {
        /// <summary>A TextAsset from Resources/&lt;path&gt;.txt beside the build, or null.</summary>
        public static Object Load(string path)
        {
            string file = Path.Combine(System.AppContext.BaseDirectory, "Resources", path + ".txt");
            return File.Exists(file) ? new TextAsset(File.ReadAllText(file)) { name = path } : null;
        }

        /// <summary>A prefab the host registered under this path, or the text asset.</summary>
        public static T Load<T>(string path) where T : Object
        {
            if (typeof(T) == typeof(GameObject))
                return Host.Prefab(path) as T;
            return Load(path) as T;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Host.Out.WriteLine(message);
        }
    }

    /// <summary>The device's Java side is absent: a call is only logged.</summary>
    public class AndroidJavaClass
    {
        string className;

        public AndroidJavaClass(string className)
        {
            this.className = className;
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Debug.Log("Android " + className + "." + methodName + "()");
        }
    }
}

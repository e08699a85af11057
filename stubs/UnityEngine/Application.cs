// Stand-in for Unity's Application, PlayerPrefs, Resources, Debug and Gizmos: scene loads go to the
// host's registered scenes, links and quitting are recorded, prefs live in a file under
// persistentDataPath, Resources reads the game's Resources folder next to the assembly.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        LinuxPlayer,
        IPhonePlayer,
        Android
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaLocalAreaNetwork
    }

    public static class Application
    {
        /// <summary>
        /// A settable field starting at LinuxPlayer, unlike Unity's read-only property that reports
        /// the running platform.
        /// </summary>
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        /// <summary>
        /// Stays LAN reachable unless set, unlike Unity, which reports the device's current
        /// connection.
        /// </summary>
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static string loadedLevelName { get; internal set; } = string.Empty;

        /// <summary>The folder named by PERSISTENT_DATA_PATH, else one under the user's local data.</summary>
        public static string persistentDataPath
        {
            get
            {
                var path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "AlienArena");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static void LoadLevel(int index) => Host.RequestLoad(index);
        public static void LoadLevel(string name) => Host.RequestLoad(Host.SceneIndex(name));
        public static AsyncOperation LoadLevelAsync(int index) => Host.RequestLoad(index);
        public static float GetStreamProgressForLevel(int index) => 1f;

        public static void OpenURL(string url)
        {
            Host.OpenedUrls.Add(url);
            Debug.Log("OpenURL " + url);
        }

        /// <summary>
        /// Unlike Unity, the player keeps running; only the flag is set.
        /// </summary>
        public static void Quit() => Host.QuitRequested = true;

        /// <summary>Written at the end of the frame, as a blank image of the screen's size.</summary>
        public static void CaptureScreenshot(string filename) => Host.screenshots.Add(Path.Combine(persistentDataPath, filename));
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string loadedFrom;

        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null || loadedFrom != FilePath)
                {
                    loadedFrom = FilePath;
                    values = File.Exists(loadedFrom)
                        ? File.ReadAllLines(loadedFrom).Select(l => l.Split('\t')).Where(p => p.Length == 2)
                            .ToDictionary(p => Uri.UnescapeDataString(p[0]), p => Uri.UnescapeDataString(p[1]))
                        : new Dictionary<string, string>();
                }
                return values;
            }
        }

        internal static void Reload() => values = null;

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void SetInt(string key, int value) => Values[key] = value.ToString(CultureInfo.InvariantCulture);
        public static void SetFloat(string key, float value) => Values[key] = value.ToString("R", CultureInfo.InvariantCulture);
        public static void SetString(string key, string value) => Values[key] = value;

        /// <summary>
        /// All prefs are kept as text, so GetInt parses a value stored by SetString, where Unity
        /// keeps each key's type and returns the default.
        /// </summary>
        public static int GetInt(string key, int defaultValue = 0) =>
            Values.TryGetValue(key, out var s) && int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out var v) ? v : defaultValue;

        public static float GetFloat(string key, float defaultValue = 0) =>
            Values.TryGetValue(key, out var s) && float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out var v) ? v : defaultValue;

        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out var s) ? s : defaultValue;

        /// <summary>
        /// Only Save writes the file; Unity also writes prefs on quitting.
        /// </summary>
        public static void Save() =>
            File.WriteAllLines(FilePath, Values.Select(p => Uri.EscapeDataString(p.Key) + "\t" + Uri.EscapeDataString(p.Value)));
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public static class Resources
    {
        /// <summary>The file Resources/path.* next to the game's assembly, as a TextAsset; null when there is none.</summary>
        public static Object Load(string path)
        {
            var folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? string.Empty);
            var file = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            return file == null ? null : new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
        }

        public static void UnloadAsset(Object asset)
        {
        }

        public static void UnloadUnusedAssets()
        {
        }
    }

    public static class Debug
    {
        /// <summary>
        /// Always true, unlike Unity outside the editor and development builds.
        /// </summary>
        public static bool isDebugBuild => true;

        public static void Log(object message)
        {
            var text = message == null ? "Null" : message.ToString();
            Host.Log.Add(text);
            Console.WriteLine(text);
        }

        public static void LogError(object message)
        {
            var text = message == null ? "Null" : message.ToString();
            Host.Log.Add(text);
            Console.WriteLine("Error: " + text);
        }

        public static void DrawLine(Vector3 start, Vector3 end, Color color)
        {
        }

        public static void DrawRay(Vector3 start, Vector3 dir, Color color)
        {
        }
    }

    public static class Gizmos
    {
        public static Color color;

        public static void DrawWireSphere(Vector3 center, float radius)
        {
        }
    }
}

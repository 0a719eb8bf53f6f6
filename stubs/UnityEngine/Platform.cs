// Stand-in for the Unity player's platform services: Application paths, PlayerPrefs, Resources, AssetBundle,
// TextAsset, Input, Screen, QualitySettings, layers, Debug and the inspector attributes. Everything lives under one
// data root folder that the host sets (StandInHost.DataRoot).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public static class Application
    {
        static string dataRoot;

        internal static string root
        {
            get { return dataRoot ?? (dataRoot = Directory.CreateTempSubdirectory("game-data-").FullName); }
            set { dataRoot = value; }
        }

        static string Folder(string name) { return Directory.CreateDirectory(Path.Combine(root, name)).FullName; }

        public static string dataPath { get { return Folder("Data"); } }
        public static string persistentDataPath { get { return Folder("persistent"); } }
        public static string streamingAssetsPath { get { return Folder("StreamingAssets"); } }
        /// <summary>
        /// This is always true in this stub, while Unity gives false outside play mode in the
        /// editor.
        /// </summary>
        public static bool isPlaying { get { return true; } }
        public static int targetFrameRate { get; set; } = -1;
        public static bool isMobilePlatform { get; internal set; }
    }

    // Kept in memory, written to a file under persistentDataPath on Save, read back at first use.
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        static Dictionary<string, object> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, object>();
                if (File.Exists(FilePath))
                    foreach (string line in File.ReadAllLines(FilePath))
                    {
                        string[] p = line.Split('\t');
                        string v = Encoding.UTF8.GetString(Convert.FromBase64String(p[2]));
                        values[Encoding.UTF8.GetString(Convert.FromBase64String(p[0]))] =
                            p[1] == "i" ? int.Parse(v) : p[1] == "f" ? float.Parse(v, System.Globalization.CultureInfo.InvariantCulture) : (object)v;
                    }
                return values;
            }
        }

        internal static void Unload() { values = null; }

        static string B64(string s) { return Convert.ToBase64String(Encoding.UTF8.GetBytes(s)); }

        /// <summary>
        /// Nothing reaches the file unless Save is called, whereas Unity also writes the prefs when
        /// the application quits.
        /// </summary>
        public static void Save()
        {
            File.WriteAllLines(FilePath, Values.Select(kv => B64(kv.Key) + "\t" + (kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t" +
                B64(Convert.ToString(kv.Value, System.Globalization.CultureInfo.InvariantCulture))));
        }

        public static int GetInt(string key, int defaultValue = 0) { return Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        public static void SetInt(string key, int value) { Values[key] = value; }
        public static void SetString(string key, string value) { Values[key] = value; }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteKey(string key) { Values.Remove(key); }
    }

    public class TextAsset : Object
    {
        readonly byte[] data;

        public TextAsset(string text) { data = Encoding.UTF8.GetBytes(text); }
        internal TextAsset(string name, byte[] data) { this.name = name; this.data = data; }

        public string text { get { return Encoding.UTF8.GetString(data); } }
        public byte[] bytes { get { return data; } }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> placed = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        // What the host placed under the path; else a TextAsset read from a file under the root's Resources folder;
        // else, for art, a blank placeholder named after the asset.
        public static Object Load(string path, Type type)
        {
            // When a path has no asset, Unity returns null, but this stub gives an art type a
            // blank object named after the file. That object is cached in placed, so loading the
            // same path again returns the same object.
            if (placed.TryGetValue(path, out Object asset) && type.IsInstanceOfType(asset)) return asset;
            string name = Path.GetFileName(path);
            if (type.IsAssignableFrom(typeof(TextAsset)))
            {
                string dir = Path.Combine(Application.root, "Resources", Path.GetDirectoryName(path) ?? "");
                string file = Directory.Exists(dir) ? Directory.GetFiles(dir, name + ".*").FirstOrDefault() : null;
                if (file != null) return new TextAsset(name, File.ReadAllBytes(file));
            }
            Object blank = Blank(type, name);
            if (blank != null) placed[path] = blank;
            return blank;
        }

        internal static Object Blank(Type type, string name)
        {
            Object blank = type == typeof(Texture) ? new Texture2D()
                : type == typeof(Texture2D) || type == typeof(Material) || type == typeof(Mesh) || type == typeof(Sprite) || type == typeof(AudioClip)
                ? (Object)Activator.CreateInstance(type) : null;
            if (blank != null) blank.name = name;
            return blank;
        }
    }

    // A bundle is a folder: each file is an asset named after the file (without extension).
    public class AssetBundle : Object
    {
        internal static readonly HashSet<string> loaded = new HashSet<string>();
        internal static readonly Dictionary<string, Object> placed = new Dictionary<string, Object>();
        readonly string folder;

        AssetBundle(string folder) { this.folder = folder; name = Path.GetFileName(folder); }

        public static AssetBundle LoadFromFile(string path)
        {
            string full = Path.GetFullPath(path);
            if (!Directory.Exists(full) || loaded.Contains(full))
            {
                Debug.LogError("Unable to open archive file: " + path);
                return null;
            }
            loaded.Add(full);
            return new AssetBundle(full);
        }

        string FileOf(string asset)
        {
            string n = Path.GetFileNameWithoutExtension(asset);
            // A folder gone since loading (another test's data root) holds nothing.
            return !Directory.Exists(folder) ? null : Directory.GetFiles(folder).FirstOrDefault(f => string.Equals(Path.GetFileNameWithoutExtension(f), n, StringComparison.OrdinalIgnoreCase));
        }

        public bool Contains(string asset) { return FileOf(asset) != null; }

        public T LoadAsset<T>(string asset) where T : Object
        {
            if (asset != null && placed.TryGetValue(Path.Combine(folder, asset), out Object held) && held is T t) return t;
            string file = FileOf(asset);
            if (file == null) return null;
            string n = Path.GetFileNameWithoutExtension(file);
            if (typeof(T).IsAssignableFrom(typeof(TextAsset))) return new TextAsset(n, File.ReadAllBytes(file)) as T;
            return Resources.Blank(typeof(T), n) as T;
        }

        /// <summary>
        /// The argument is ignored and loaded assets are never destroyed, whereas Unity destroys
        /// them when it is true; only the folder's loaded mark is cleared, so LoadFromFile can open
        /// it again.
        /// </summary>
        public void Unload(bool unloadAllLoadedObjects) { loaded.Remove(folder); }
    }

    public enum KeyCode { K = 107, Keypad0 = 256, Keypad2 = 258, Keypad3 = 259, Keypad4 = 260, Keypad6 = 262, Keypad8 = 264, Keypad9 = 265 }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
    }

    // Reads the state that the host sets.
    public static class Input
    {
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), wasDown = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static Touch[] touches = new Touch[0];

        public static Vector3 mousePosition { get; internal set; }
        public static Vector3 acceleration { get; internal set; }
        public static int touchCount { get { return touches.Length; } }
        public static Touch GetTouch(int index) { return touches[index]; }
        public static bool GetKey(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return wasDown.Contains(key) && !down.Contains(key); }

        internal static void SetKey(KeyCode key, bool isDown) { if (isDown) held.Add(key); else held.Remove(key); }

        internal static void NewFrame()
        {
            wasDown.Clear();
            wasDown.UnionWith(down);
            down.Clear();
            down.UnionWith(held);
        }

        internal static void Clear()
        {
            down.Clear(); wasDown.Clear(); held.Clear();
            touches = new Touch[0];
            mousePosition = acceleration = Vector3.zero;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed at 1920 by 1080 in this stub, whereas Unity reports the real screen or
        /// window size.
        /// </summary>
        public static int width { get { return 1920; } }
        public static int height { get { return 1080; } }
    }

    public static class QualitySettings
    {
        public static int vSyncCount { get; set; }
        /// <summary>
        /// This always returns 2, whereas Unity returns the quality level currently in use.
        /// </summary>
        public static int GetQualityLevel() { return 2; }
    }

    public struct LayerMask
    {
        static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };
        public int value;

        public static implicit operator int(LayerMask mask) { return mask.value; }

        // The project's own layers take the user slots from 8 on, in the order they are first asked for.
        public static int NameToLayer(string layerName)
        {
            // Unity returns -1 for a layer name the project does not define, but this stub adds
            // the name and returns its new index. For example, the first unknown name asked for
            // gets 8 and the next one gets 9.
            if (!names.Contains(layerName)) names.Add(layerName);
            return names.IndexOf(layerName);
        }
    }

    public static class Debug
    {
        static void Write(string level, object message)
        {
            // Messages only go into the host's Logs list with the level text in front, whereas
            // Unity writes them to the console and the player log.
            StandInHost.Logs.Add(level + message);
        }

        public static void Log(object message) { Write("", message); }
        public static void LogError(object message) { Write("Error: ", message); }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0, m_Type1, m_Type2;
        /// <summary>
        /// Only the one-type constructor is given, unlike Unity, which also offers two-type and
        /// three-type constructors; m_Type1 and m_Type2 stay null.
        /// </summary>
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }

    public sealed class HideInInspector : Attribute { }
    public sealed class ExecuteInEditMode : Attribute { }

    [AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
    public abstract class PropertyAttribute : Attribute
    {
        public int order { get; set; }
    }

    [AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = true)]
    public class SpaceAttribute : PropertyAttribute
    {
        public readonly float height;
        public SpaceAttribute(float height) { this.height = height; }
    }

    public class TooltipAttribute : PropertyAttribute
    {
        public readonly string tooltip;
        public TooltipAttribute(string tooltip) { this.tooltip = tooltip; }
    }

    public sealed class ColorUsageAttribute : PropertyAttribute
    {
        public readonly bool showAlpha, hdr;
        public readonly float minBrightness, maxBrightness, minExposureValue, maxExposureValue;

        public ColorUsageAttribute(bool showAlpha, bool hdr, float minBrightness, float maxBrightness, float minExposureValue, float maxExposureValue)
        {
            this.showAlpha = showAlpha; this.hdr = hdr;
            this.minBrightness = minBrightness; this.maxBrightness = maxBrightness;
            this.minExposureValue = minExposureValue; this.maxExposureValue = maxExposureValue;
        }
    }
}

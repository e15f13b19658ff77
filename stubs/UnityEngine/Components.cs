// Stand-in for the Unity engine (UnityEngine): the plain components (rendering, light, animation, camera), sprites,
// gizmos and PlayerPrefs. Nothing is drawn; each keeps the state it is given; a renderer is seen while shown.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public class Material : Object
    {
        internal Renderer owner;
        public Color color = Color.white;
        public Material(Material source) { name = source.name; color = source.color; }
        public Material(string materialName) { name = materialName; }
    }

    public class Renderer : Behaviour
    {
        public Material sharedMaterial = new Material("Default-Material");
        // Renderer.material gives the renderer its own copy on first use, as Unity does.
        public Material material
        {
            get
            {
                if (sharedMaterial.owner != this) sharedMaterial = new Material(sharedMaterial) { owner = this };
                return sharedMaterial;
            }
        }

        bool seen;
        // Nothing is culled: after a frame's LateUpdates a renderer is seen while shown (enabled, its object active).
        internal void Render()
        {
            if (seen == (enabled && gameObject.activeInHierarchy)) return;
            seen = !seen;
            gameObject.SendMessage(seen ? "OnBecameVisible" : "OnBecameInvisible", SendMessageOptions.DontRequireReceiver);
        }
    }

    public class Light : Behaviour { public Color color = Color.white; }
    public class Projector : Behaviour { }
    public class Camera : Behaviour { }
    public class Sprite : Object { }

    public class Animator : Behaviour
    {
        public float speed = 1;
        /// <summary>The state it was last told to play.</summary>
        public string state;
        /// <summary>
        /// Unlike Unity, no animation runs here: Play and CrossFade only record the state name and
        /// ignore the layer, the time and the fade length.
        /// </summary>
        public void Play(string stateName, int layer = -1, float normalizedTime = 0) => state = stateName;
        public void CrossFade(string stateName, float transitionDuration) => state = stateName;
    }

    public static class Gizmos
    {
        public static Color color;
        /// <summary>
        /// The body is empty here, while Unity draws a sphere in the Scene view.
        /// </summary>
        public static void DrawSphere(Vector3 center, float radius) { }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> prefs;
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
        static Dictionary<string, string> Prefs => prefs ??= File.Exists(FilePath)
            ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();

        static string Get(string key, string kind) => Prefs.TryGetValue(key, out string v) && v.StartsWith(kind) ? v.Substring(2) : null;
        /// <summary>
        /// Each set writes the whole prefs file at once, while Unity writes prefs to disk only on
        /// Save or on quit.
        /// </summary>
        static void Set(string key, string kind, string value) { Prefs[key] = kind + value; Save(); }
        public static int GetInt(string key, int defaultValue = 0) => Get(key, "i:") is string v ? int.Parse(v) : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) =>
            Get(key, "f:") is string v ? float.Parse(v, System.Globalization.CultureInfo.InvariantCulture) : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Get(key, "s:") ?? defaultValue;
        public static void SetInt(string key, int value) => Set(key, "i:", value.ToString());
        public static void SetFloat(string key, float value) => Set(key, "f:", value.ToString("R", System.Globalization.CultureInfo.InvariantCulture));
        public static void SetString(string key, string value) => Set(key, "s:", value);
        public static bool HasKey(string key) => Prefs.ContainsKey(key);
        public static void DeleteKey(string key) { Prefs.Remove(key); Save(); }
        public static void DeleteAll() { Prefs.Clear(); Save(); }
        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Prefs));
        }
    }
}

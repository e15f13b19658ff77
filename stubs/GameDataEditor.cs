// Stand-in for GameDataEditor (outside code): game data read from Resources/<file>.json; changed fields saved in PlayerPrefs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text.Json;
using UnityEngine;

namespace GameDataEditor.Demo { }

// In the global namespace: src calls it on DataDictionary without `using GameDataEditor` (Garage.cs).
public static class GDEExtensionMethods
{
    public static bool TryGetCustom<T>(this Dictionary<string, object> dict, string key, out T result) where T : GameDataEditor.GDEDataBase, new()
    {
        result = null;
        if (key == null || dict == null || !dict.TryGetValue(key, out object d)) return false;
        result = new T();
        result.Load(key, d as Dictionary<string, object>);
        return true;
    }
}

namespace GameDataEditor
{
    public static class GDEDataManager
    {
        // Data key -> its fields (a Dictionary<string, object> holding string, int, float, bool, lists, objects).
        public static Dictionary<string, object> DataDictionary = new Dictionary<string, object>();

        public static bool Init(string dataFilePath)
        {
            // Unlike GameDataEditor, which loads its data file as a Unity Resources asset, this
            // stub reads it from disk beside the executable; a missing file leaves DataDictionary
            // empty and returns false.
            string path = Path.Combine(AppContext.BaseDirectory, "Resources", dataFilePath + ".json");
            DataDictionary = new Dictionary<string, object>();
            if (!File.Exists(path))
            {
                Debug.Log("GDEDataManager: no data file " + path);
                return false;
            }
            using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(path)))
                DataDictionary = (Dictionary<string, object>)Plain(doc.RootElement);
            return true;
        }

        static object Plain(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    Dictionary<string, object> d = new Dictionary<string, object>();
                    foreach (JsonProperty p in e.EnumerateObject()) d[p.Name] = Plain(p.Value);
                    return d;
                case JsonValueKind.Array:
                    List<object> l = new List<object>();
                    foreach (JsonElement x in e.EnumerateArray()) l.Add(Plain(x));
                    return l;
                case JsonValueKind.String: return e.GetString();
                case JsonValueKind.Number: return e.TryGetInt32(out int i) ? i : (object)e.GetSingle();
                case JsonValueKind.True: return true;
                case JsonValueKind.False: return false;
                default: return null;
            }
        }

        public static string SchemaOf(string key) =>
            DataDictionary.TryGetValue(key, out object d) && d is Dictionary<string, object> f && f.TryGetValue("_gdeSchema", out object s) ? s as string : null;

        public static bool GetAllDataKeysBySchema(string schema, out List<string> keys)
        {
            keys = new List<string>();
            foreach (string k in DataDictionary.Keys)
                if (SchemaOf(k) == schema) keys.Add(k);
            return keys.Count > 0;
        }
    }

    // Shared get/set: a field reads its saved value ("<Key>_<field>" in PlayerPrefs), else the data file's.
    public class GDEDataBase
    {
        public string Key { get; private set; }
        Dictionary<string, object> fields;

        internal void Load(string key, Dictionary<string, object> f)
        {
            Key = key;
            fields = f ?? new Dictionary<string, object>();
        }

        protected T Get<T>([CallerMemberName] string field = null)
        {
            string k = Key + "_" + field;
            Type t = typeof(T);
            fields.TryGetValue(field, out object v);
            if (PlayerPrefs.HasKey(k))
                v = t == typeof(string) ? PlayerPrefs.GetString(k) : (object)PlayerPrefs.GetInt(k);
            if (v == null) return default(T);
            if (t == typeof(Color))
            {
                Dictionary<string, object> d = (Dictionary<string, object>)v;
                Func<int, float> c = i => Convert.ToSingle(d["rgba".Substring(i, 1)], CultureInfo.InvariantCulture);
                return (T)(object)new Color(c(0), c(1), c(2), c(3));
            }
            return (T)Convert.ChangeType(v, t, CultureInfo.InvariantCulture);
        }

        protected void Set<T>(T value, [CallerMemberName] string field = null)
        {
            string k = Key + "_" + field;
            object v = value;
            if (v is int || v is bool) PlayerPrefs.SetInt(k, Convert.ToInt32(v));
            else PlayerPrefs.SetString(k, v as string ?? "");
            PlayerPrefs.Save();
        }

        // A data object made for the key's own schema (class GDE<schema>Data), or null.
        protected static GDEDataBase Make(string key)
        {
            Type t = Type.GetType("GameDataEditor.GDE" + GDEDataManager.SchemaOf(key ?? "") + "Data");
            if (t == null || !typeof(GDEDataBase).IsAssignableFrom(t)) return null;
            GDEDataBase o = (GDEDataBase)Activator.CreateInstance(t);
            o.Load(key, GDEDataManager.DataDictionary[key] as Dictionary<string, object>);
            return o;
        }

        protected List<GDEItemData> Items([CallerMemberName] string field = null)
        {
            List<GDEItemData> r = new List<GDEItemData>();
            if (fields.TryGetValue(field, out object v) && v is List<object> keys)
                foreach (object k in keys)
                    if (Make(k as string) is GDEItemData i) r.Add(i);
            return r;
        }
    }

    public class GDEUserDataData : GDEDataBase
    {
        public int money { get => Get<int>(); set => Set(value); }
        public int nowlevel { get => Get<int>(); set => Set(value); }
        public string nowcar { get => Get<string>(); set => Set(value); }
        public string nowScene { get => Get<string>(); set => Set(value); }
    }

    public class GDELevelDataData : GDEDataBase
    {
        public float Time => Get<float>();
        public float g1st => Get<float>();
        public float g2st => Get<float>();
        public float g3st => Get<float>();
        public int money => Get<int>();
        public int nowStars { get => Get<int>(); set => Set(value); }
        public bool isunlcok { get => Get<bool>(); set => Set(value); }
        public string belongscene => Get<string>();
    }

    public class GDECarData : GDEDataBase
    {
        public string toshow => Get<string>();
        public bool isunlcok { get => Get<bool>(); set => Set(value); }
        public int nowLevel { get => Get<int>(); set => Set(value); }
        public float speed => Get<float>();
        public float speedAdd => Get<float>();
        public float handl => Get<float>();
        public float handlAdd => Get<float>();
        public int money => Get<int>();
        public int upDateMoney => Get<int>();
        public float fullyUpdatePricePrice => Get<float>();
        public float buyItNowPrice => Get<float>();
        public string buyItNowKey => Get<string>();
        public string fullUpdatekey => Get<string>();
        public List<GDEItemData> paint_list => Items();
        public List<GDEItemData> wheel_list => Items();
        public GDEPaintData nowpaint { get => Make(Get<string>()) as GDEPaintData; set => Set(value?.Key); }
        public GDEWheelData nowwheel { get => Make(Get<string>()) as GDEWheelData; set => Set(value?.Key); }
    }

    public class GDEItemData : GDEDataBase
    {
        public bool isunlcok { get => Get<bool>(); set => Set(value); }
        public int money => Get<int>();
        public Color paintcolor => Get<Color>();
        public string icon => Get<string>();
    }

    public class GDEPaintData : GDEItemData { }

    public class GDEWheelData : GDEItemData { }
}

// Stand-in for the Unity engine's player loop (not Unity's API): the host and the tests register scenes and prefabs,
// advance the game a frame at a time (Engine.Step) and make a fresh start (Engine.Reset).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> all = new List<GameObject>();
        internal static int building;
        internal class Invocation { public MonoBehaviour target; public string method; public float at, repeat; }
        internal static List<Invocation> invokes = new List<Invocation>();
        static List<(Object obj, float at)> timedDestroys = new List<(Object, float)>();
        static List<Object> destroys = new List<Object>();
        static List<string> loads = new List<string>();
        static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>();
        internal static Dictionary<string, GameObject> assets = new Dictionary<string, GameObject>();
        static Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();
        static float fixedTime;
        static Dictionary<FieldInfo, object> firstStatics;

        /// <summary>Exceptions thrown by the scripts, and errors they logged, since the last fresh start.</summary>
        public static List<string> Errors = new List<string>();
        /// <summary>Addresses given to Application.OpenURL.</summary>
        public static List<string> OpenedURLs = new List<string>();
        public static bool QuitRequested;

        public static void RegisterScene(string name, Action build) => scenes[name] = build;
        public static void RegisterPrefab(string path, Func<GameObject> build) => prefabs[path] = build;
        public static void PressKey(KeyCode key) => Input.down.Add(key);
        /// <summary>What an event calls, as the editor lists it: each call's object, method and static argument (or null).</summary>
        public static IEnumerable<(Object target, string method, object argument)> Calls(Events.UnityEventBase e) =>
            e.calls.Select(c => (c.call.Target as Object, c.call.Method.Name, c.arguments?[0]));
        public static void SetAxis(string name, float value) => Input.axes[name] = value;

        /// <summary>Fresh start: no objects, kept objects, invokes or prefs; time at zero, timeScale 1; the scripts' statics as at first.</summary>
        public static void Reset()
        {
            foreach (GameObject g in all.Concat(assets.Values)) g.components.ForEach(c => c.destroyed = g.destroyed = true);
            all.Clear(); assets.Clear(); invokes.Clear(); timedDestroys.Clear(); destroys.Clear(); loads.Clear();
            Errors.Clear(); OpenedURLs.Clear(); Input.down.Clear(); Input.axes.Clear();
            QuitRequested = false; fixedTime = 0; building = 0;
            Time.time = Time.realtimeSinceStartup = Time.deltaTime = Time.unscaledDeltaTime = 0;
            Time.timeScale = 1;
            Application.loadedLevelName = "";
            PlayerPrefs.DeleteAll();
            // A fresh start of the game: the scripts' static fields (global namespace) take their first values again.
            firstStatics ??= typeof(Engine).Assembly.GetTypes().Where(t => t.Namespace == null && !t.ContainsGenericParameters)
                .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                .Where(f => !f.IsInitOnly && !f.IsLiteral).ToDictionary(f => f, f => f.GetValue(null));
            foreach (var f in firstStatics) f.Key.SetValue(null, f.Value);
        }

        /// <summary>One frame of the given unscaled length: Starts, fixed steps with physics, Updates, due Invokes,
        /// LateUpdates, renderers becoming (in)visible, then the end of the frame (destroys and scene loads).</summary>
        public static void Step(float seconds)
        {
            Time.unscaledDeltaTime = seconds;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.realtimeSinceStartup += seconds;
            RunStarts();
            fixedTime += Time.deltaTime;
            float frameDelta = Time.deltaTime;
            // Fixed steps have no catch-up cap: a 1-second Step at the 0.02 default runs 50 fixed
            // steps, while Unity limits a frame's time by Time.maximumDeltaTime, which this stub
            // lacks.
            while (fixedTime >= Time.fixedDeltaTime)
            {
                fixedTime -= Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                Broadcast("FixedUpdate");
                Physics.Simulate(Time.fixedDeltaTime);
            }
            Time.deltaTime = frameDelta;
            Broadcast("Update");
            foreach (Invocation i in invokes.Where(i => i.at <= Time.time).OrderBy(i => i.at).ToList())
            {
                if (i.repeat >= 0 && i.target) i.at += Math.Max(i.repeat, 1e-4f);
                else invokes.Remove(i);
                if (i.target) Call(i.target, i.method);
            }
            invokes.RemoveAll(i => !i.target);
            Broadcast("LateUpdate");
            foreach (Renderer r in Live().SelectMany(g => g.components).OfType<Renderer>().ToList()) r.Render();
            Input.down.Clear();
            EndOfFrame();
        }

        static void RunStarts()
        {
            for (bool again = true; again;)
            {
                again = false;
                foreach (Behaviour b in Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<Behaviour>().ToList())
                    if (!b.started && b.awoken && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy)
                    {
                        b.started = again = true;
                        Call(b, "Start");
                    }
            }
        }

        static void Broadcast(string message)
        {
            foreach (Behaviour b in Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<Behaviour>().ToList())
                if (b.started && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Call(b, message);
        }

        static void EndOfFrame()
        {
            foreach (var d in timedDestroys.Where(d => d.at <= Time.time).ToList())
            {
                timedDestroys.Remove(d);
                destroys.Add(d.obj);
            }
            while (destroys.Count > 0)
            {
                var list = destroys.ToList();
                destroys.Clear();
                list.ForEach(DestroyNow);
            }
            var scenesToLoad = loads.ToList();
            loads.Clear();
            foreach (string name in scenesToLoad)
            {
                if (!name.StartsWith("+"))
                {
                    foreach (GameObject root in Live().Where(g => g.transform.parent is null && !g.kept).ToList()) DestroyNow(root);
                    Application.loadedLevelName = name;
                }
                building++;
                try { scenes[name.TrimStart('+')](); }
                finally { building--; }
                foreach (GameObject g in Live().Where(g => g.activeInHierarchy).ToList())
                    foreach (Component c in g.components.ToList()) if (!c.awoken && g.activeInHierarchy) Activate(c);
            }
            all.RemoveAll(g => g.destroyed);
        }

        internal static void LoadScene(string name, bool additive)
        {
            if (scenes.ContainsKey(name)) loads.Add(additive ? "+" + name : name);
            else Debug.LogError("Scene '" + name + "' couldn't be loaded: it is not in the build.");
        }

        internal static GameObject LoadAsset(string path)
        {
            if (assets.TryGetValue(path, out GameObject asset)) return asset;
            if (!prefabs.TryGetValue(path, out Func<GameObject> build)) return null;
            building++;
            try { asset = build(); }
            finally { building--; }
            Walk(asset, true, c => { c.gameObject.asset = true; all.Remove(c.gameObject); });
            return assets[path] = asset;
        }

        internal static IEnumerable<GameObject> Live() => all.Where(g => !g.destroyed);
        internal static GameObject GameObjectOf(Object o) => o as GameObject ?? ((Component)o).gameObject;

        internal static void Walk(GameObject g, bool includeInactive, Action<Component> action)
        {
            if (!includeInactive && !g.activeInHierarchy) return;
            foreach (Component c in g.components.ToList()) if (!c.destroyed) action(c);
            foreach (Transform child in g.transform.children.ToList()) Walk(child.gameObject, includeInactive, action);
        }

        internal static void Activate(Component c)
        {
            if (!c.awoken)
            {
                c.awoken = true;
                Call(c, "Awake");
            }
            if (c is Behaviour b && b.enabled && !c.destroyed) Call(c, "OnEnable");
        }

        internal static void SetActive(GameObject g, bool value)
        {
            if (g.active == value) return;
            bool was = g.activeInHierarchy;
            g.active = value;
            if (g.asset || g.destroyed || building > 0 || was == g.activeInHierarchy) return;
            if (value) Walk(g, false, c => { if (c.gameObject.activeInHierarchy) Activate(c); });
            else
            {
                g.active = true;
                Walk(g, false, c => { if (c.awoken && c is Behaviour b && b.enabled) Call(c, "OnDisable"); });
                g.active = false;
            }
        }

        internal static void MakeRect(GameObject g)
        {
            if (g.transform is RectTransform) return;
            Transform old = g.transform;
            var r = new RectTransform { gameObject = g, localPosition = old.localPosition, localRotation = old.localRotation, localScale = old.localScale };
            r.parentTransform = old.parentTransform;
            r.children = old.children;
            r.children.ForEach(c => c.parentTransform = r);
            if (old.parentTransform != null) old.parentTransform.children[old.parentTransform.children.IndexOf(old)] = r;
            g.components[g.components.IndexOf(old)] = r;
            g.transform = r;
        }

        internal static void Destroy(Object obj, float t)
        {
            if (obj is null) return;
            if (t > 0) timedDestroys.Add((obj, Time.time + t));
            else destroys.Add(obj);
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is Component c)
            {
                // A Transform is skipped silently here, while Unity logs an error that a Transform
                // can't be destroyed and that the game object should be destroyed instead.
                if (c is Transform) return;
                if (c.awoken && c is Behaviour b && b.enabled && c.gameObject.activeInHierarchy) Call(c, "OnDisable");
                if (c.awoken) Call(c, "OnDestroy");
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                return;
            }
            var g = (GameObject)obj;
            var comps = new List<Component>();
            Walk(g, true, comps.Add);
            foreach (Component x in comps)
                if (x.awoken && x is Behaviour b && b.enabled && x.gameObject.activeInHierarchy) Call(x, "OnDisable");
            foreach (Component x in comps)
                if (x.awoken) Call(x, "OnDestroy");
            foreach (Component x in comps) x.destroyed = x.gameObject.destroyed = true;
            g.transform.parentTransform?.children.Remove(g.transform);
        }

        internal static void AddInvoke(MonoBehaviour target, string method, float time, float repeat) =>
            invokes.Add(new Invocation { target = target, method = method, at = Time.time + time, repeat = repeat });

        internal static T Clone<T>(T original) where T : Object
        {
            GameObject source = GameObjectOf(original);
            var map = new Dictionary<Object, Object>();
            GameObject copy = Copy(source, null, map);
            foreach (Component c in map.Values.OfType<Component>().Where(c => !(c is Transform))) Remap(c, map);
            copy.name = source.name + "(Clone)";
            // While a scene or prefab build runs (building above zero), the copy gets no Awake or
            // OnEnable here. After a scene build, EndOfFrame activates the unawoken components of
            // active objects, so Awake comes later than in Unity, which runs it during
            // instantiation.
            if (building == 0) Walk(copy, false, Activate);
            return (T)map[original];
        }

        static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var g = new GameObject(source.name) { tag = source.tag, layer = source.layer, active = source.active };
            if (source.transform is RectTransform sr)
            {
                MakeRect(g);
                ((RectTransform)g.transform).sizeDelta = sr.sizeDelta;
            }
            Transform t = g.transform;
            t.SetParent(parent, false);
            t.localPosition = source.transform.localPosition;
            t.localRotation = source.transform.localRotation;
            t.localScale = source.transform.localScale;
            map[source] = g;
            map[source.transform] = t;
            foreach (Component c in source.components.Where(c => !(c is Transform) && !c.destroyed))
            {
                var cc = (Component)c.CloneRaw();
                cc.gameObject = g;
                cc.awoken = cc.started = false;
                g.components.Add(cc);
                map[c] = cc;
            }
            foreach (Transform child in source.transform.children) Copy(child.gameObject, t, map);
            return g;
        }

        // Fields that point into the copied hierarchy point at the copies; lists and arrays are copied.
        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            object Map(object v) => v is Object o && map.TryGetValue(o, out Object m) ? m : v;
            for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(c);
                    if (v is Array a)
                    {
                        var na = (Array)a.Clone();
                        for (int i = 0; i < na.Length; i++) na.SetValue(Map(na.GetValue(i)), i);
                        f.SetValue(c, na);
                    }
                    else if (v is System.Collections.IList l && v.GetType().IsGenericType)
                    {
                        var nl = (System.Collections.IList)Activator.CreateInstance(v.GetType());
                        foreach (object item in l) nl.Add(Map(item));
                        f.SetValue(c, nl);
                    }
                    else if (v is Object) f.SetValue(c, Map(v));
                    else if (v is Events.UnityEventBase e) f.SetValue(c, e.Copy(Map));
                }
        }

        static MethodInfo Method(Type type, string name, bool withArgument)
        {
            if (methods.TryGetValue((type, name, withArgument), out MethodInfo found)) return found;
            for (Type t = type; found == null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length <= 1 && (found == null || m.GetParameters().Length == (withArgument ? 1 : 0)))
                        found = m;
            return methods[(type, name, withArgument)] = found;
        }

        /// <summary>Calls the named method of a component, private ones too; false when it has none.</summary>
        internal static bool Call(Component c, string name, object argument = null, bool withArgument = false)
        {
            MethodInfo m = Method(c.GetType(), name, withArgument);
            if (m == null) return false;
            ParameterInfo[] ps = m.GetParameters();
            object[] args = null;
            if (ps.Length == 1)
            {
                Type pt = ps[0].ParameterType;
                object a = argument;
                if (a == null && pt.IsValueType) a = Activator.CreateInstance(pt);
                else if (a != null && !pt.IsInstanceOfType(a) && a is IConvertible) a = Convert.ChangeType(a, pt);
                args = new[] { a };
            }
            try { m.Invoke(c, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            return true;
        }

        internal static void Send(GameObject g, string name, object argument, bool withArgument, SendMessageOptions options)
        {
            bool received = false;
            if (!g.destroyed && g.activeInHierarchy)
                foreach (Component c in g.components.ToList())
                    if (!c.destroyed) received |= Call(c, name, argument, withArgument);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + name + " has no receiver!");
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float time { get; internal set; }
        /// <summary>
        /// This advances only by the seconds given to each Engine.Step, not by the wall clock as in
        /// Unity.
        /// </summary>
        public static float realtimeSinceStartup { get; internal set; }
        public static float fixedDeltaTime = 0.02f;
        public static float timeScale = 1;
    }

    public enum KeyCode
    {
        /// <summary>
        /// Only these three keys exist here, with the same numbers as in Unity's KeyCode, which
        /// lists every key.
        /// </summary>
        Escape = 27, C = 99, V = 118
    }

    public static class Input
    {
        internal static HashSet<KeyCode> down = new HashSet<KeyCode>();
        internal static Dictionary<string, float> axes = new Dictionary<string, float>();
        /// <summary>
        /// This is true only for keys given to Engine.PressKey, and only until the next Step ends,
        /// because Input.down is cleared after LateUpdate; Unity reads the device instead.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        /// <summary>
        /// An axis never set by Engine.SetAxis reads 0 here, while Unity throws an
        /// ArgumentException for an axis missing from its input settings.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0;
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; } = "";
        /// <summary>
        /// This is a PersistentData folder beside the executable, unlike Unity's per-platform user
        /// data folder.
        /// </summary>
        public static string persistentDataPath => System.IO.Path.Combine(AppContext.BaseDirectory, "PersistentData");
        public static void LoadLevel(string name) => Engine.LoadScene(name, false);
        public static void LoadLevelAdditive(string name) => Engine.LoadScene(name, true);
        /// <summary>
        /// Nothing exits here: the request is only flagged on Engine, while Unity closes the
        /// player.
        /// </summary>
        public static void Quit() => Engine.QuitRequested = true;
        /// <summary>
        /// No browser opens here, unlike Unity; the address is only recorded and logged.
        /// </summary>
        public static void OpenURL(string url)
        {
            Engine.OpenedURLs.Add(url);
            Debug.Log("OpenURL " + url);
        }
    }

    public static class Resources
    {
        public static Object Load(string path) => Engine.LoadAsset(path);
        /// <summary>
        /// A missing sprite path gives a new empty Sprite named after the text past the last '/',
        /// so "UI/icon" gives "icon"; Unity returns null.
        /// </summary>
        public static T Load<T>(string path) where T : Object =>
            Load(path) as T ?? (typeof(T) == typeof(Sprite) ? (T)(Object)new Sprite { name = path.Substring(path.LastIndexOf('/') + 1) } : null);
    }

    public static class Debug
    {
        /// <summary>
        /// This writes to standard output rather than to Unity's console and log file.
        /// </summary>
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
            // Besides being printed, each error is kept in Engine.Errors, which Unity's Debug does
            // not have.
            Engine.Errors.Add(message?.ToString());
        }
        public static void LogException(Exception e) => LogError(e);
    }
}

// The start: plays Unity's part. It loads the first scene, Cover, runs frames of 1/30 s and passes on the player's
// taps and keys, one command a line, until `quit` or Application.Quit.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public const float Frame = 1f / 30;
    const string Help = "commands: tap <object>[#k] <method> [arg], menu <object> <item>, key <KeyCode>, axis <name> <value>, wait <seconds>, show, quit";

    public static void Main()
    {
        Start();
        Console.WriteLine(Help);
        for (string line; !Engine.QuitRequested && (line = Console.ReadLine()) != null && line.Trim() != "quit";)
            Console.Write(Run(line));
    }

    public static void Start()
    {
        Scenes.Register();
        Application.LoadLevel("Cover");
        Wait(0.1f);
    }

    /// <summary>Runs one typed command; returns what it prints.</summary>
    public static string Run(string line)
    {
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var inv = CultureInfo.InvariantCulture;
        switch (w.FirstOrDefault())
        {
            case null:
                return "";
            case "tap" when w.Length > 2:
                // <object>#k: the k-th shown button wired to that object's method (list rows share one name).
                string[] id = w[1].Split('#');
                string arg = w.Length > 3 ? w[3] : null;
                Selectable button = Pressable().Where(s => Engine.Calls(Event(s)).Any(c => c.target is Component t && t.name == id[0]
                        && c.method == w[2] && (s is Toggle ? bool.TryParse(arg, out _) : arg == null ? c.argument is null or UnityEngine.Object
                        : Convert.ToString(c.argument, inv) == arg)))
                    .ElementAtOrDefault(id.Length > 1 && int.TryParse(id[1], out int k) ? k - 1 : 0);
                if (button == null) return "no such button is shown: " + w[1] + " " + w[2] + (arg == null ? "" : " " + arg) + "\n";
                if (button is Toggle toggle) toggle.onValueChanged.Invoke(toggle.isOn = bool.Parse(arg));
                else ((Button)button).onClick.Invoke();
                Engine.Step(Frame);
                return "";
            case "menu" when w.Length > 2:
                var item = UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().Where(b => b.name == w[1])
                    .SelectMany(b => b.GetType().GetMethods().Where(m => m.GetCustomAttribute<ContextMenu>()?.menuItem == w[2]).Select(m => (b, m)))
                    .FirstOrDefault();
                if (item.m == null) return "no menu item " + w[2] + " on " + w[1] + "\n";
                item.m.Invoke(item.b, null);
                return "";
            case "key" when w.Length > 1 && Enum.TryParse(w[1], true, out KeyCode key):
                Engine.PressKey(key);
                Engine.Step(Frame);
                return "";
            case "axis" when w.Length > 2:
                Engine.SetAxis(w[1], float.Parse(w[2], inv));
                return "";
            case "wait" when w.Length > 1:
                Wait(float.Parse(w[1], inv));
                return "";
            case "show":
                // Each button's tap line; where earlier buttons have the same line, #k picks this one.
                var rows = Pressable().SelectMany(s => Engine.Calls(Event(s)).Select(c => (s, c.target.name,
                    rest: " " + c.method + (c.argument is int ? " " + c.argument : s is Toggle t ? (t.isOn ? " false" : " true") : "")))).Distinct().ToList();
                return "scene " + Application.loadedLevelName + "\n" + string.Concat(UnityEngine.Object.FindObjectsOfType<Text>()
                    .Where(Shown).Select(t => t.name + ": " + t.text + "\n")) + string.Concat(rows.Select((r, i) =>
                    {
                        int k = rows.Take(i).Count(o => o.name == r.name && o.rest == r.rest) + 1;
                        return r.s.name + ": tap " + r.name + (k > 1 ? "#" + k : "") + r.rest + "\n";
                    }));
            default:
                return Help + "\n";
        }
    }

    /// <summary>Shown: enabled, active in the hierarchy, and no zero scale on it or its parents.</summary>
    static bool Shown(Behaviour b)
    {
        for (Transform t = b.transform; t != null; t = t.parent)
            if (t.localScale.x == 0 || t.localScale.y == 0) return false;
        return b.enabled && b.gameObject.activeInHierarchy;
    }

    static UnityEngine.Events.UnityEventBase Event(Selectable s) => s is Toggle t ? t.onValueChanged : ((Button)s).onClick;

    /// <summary>The buttons and toggles a tap reaches: shown, and not under one drawn after them.</summary>
    static List<Selectable> Pressable()
    {
        var shown = new List<Selectable>();
        void Walk(Transform t)
        {
            if (t.GetComponent<Selectable>() is Selectable s && (s is Button || s is Toggle) && Shown(s)) shown.Add(s);
            for (int i = 0; i < t.childCount; i++) Walk(t.GetChild(i));
        }
        foreach (Transform root in UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null)) Walk(root);
        return shown.Where((s, i) => !shown.Skip(i + 1).Any(above => Covers(above, s))).ToList();
    }

    /// <summary>Whether a button's rectangle (its size about its place on the screen) holds another's centre.</summary>
    static bool Covers(Selectable above, Selectable below)
    {
        Vector2 size = ((RectTransform)above.transform).sizeDelta;
        float dx = 0, dy = 0;
        for (Transform t = below.transform; t != null; t = t.parent) { dx += t.localPosition.x; dy += t.localPosition.y; }
        for (Transform t = above.transform; t != null; t = t.parent) { dx -= t.localPosition.x; dy -= t.localPosition.y; }
        return Math.Abs(dx) < size.x / 2 && Math.Abs(dy) < size.y / 2;
    }

    public static void Wait(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds / Frame) && !Engine.QuitRequested; i++) Engine.Step(Frame);
    }
}

// The start: plays Unity's part. It loads the first scene, Cover, runs frames of 1/30 s and passes on the player's
// taps and keys, one command a line, until `quit` or Application.Quit.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public const float Frame = 1f / 30;
    const string Help = "commands: tap <object>[#k] <method> [arg], key <KeyCode>, axis <name> <value>, wait <seconds>, show, quit";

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
                // <object>#k: the k-th active object of that name (list rows share one name).
                string[] id = w[1].Split('#');
                GameObject target = UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject)
                    .Where(g => g.name == id[0]).ElementAtOrDefault(id.Length > 1 && int.TryParse(id[1], out int k) ? k - 1 : 0);
                if (target == null) return "no active object " + w[1] + "\n";
                if (w.Length > 3) target.SendMessage(w[2], Argument(w[3]));
                else target.SendMessage(w[2]);
                Engine.Step(Frame);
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
                return "scene " + Application.loadedLevelName + "\n" + string.Concat(UnityEngine.Object.FindObjectsOfType<Text>()
                    .Where(t => t.enabled).Select(t => t.name + ": " + t.text + "\n"));
            default:
                return Help + "\n";
        }
    }

    static object Argument(string word)
    {
        if (bool.TryParse(word, out bool b)) return b;
        if (int.TryParse(word, out int i)) return i;
        if (float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out float f)) return f;
        return word;
    }

    public static void Wait(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds / Frame) && !Engine.QuitRequested; i++) Engine.Step(Frame);
    }
}

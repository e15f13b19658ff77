// The scenes and prefabs that Unity's editor would hold, built in code as engine scenes are not written: each holds
// the objects its scripts need, with their fields set as the editor would. Art is a blank placeholder.
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Maps scene names and prefab paths to the builders that make them. It must run before the
    /// first LoadLevel, as Program.Start does.
    /// </summary>
    public static void Register()
    {
        Engine.RegisterScene("Cover", Cover);
        Engine.RegisterScene("Help", Help);
        Engine.RegisterScene("Shop", Shop);
        Engine.RegisterScene("Garage", Garage);
        // ShowBus/Moto1–3 are blank objects of those names.
        foreach (string m in new[] { "Moto1", "Moto2", "Moto3" }) Engine.RegisterPrefab("ShowBus/" + m, () => Obj(m));
        Engine.RegisterScene("Loading", Loading);
        Engine.RegisterPrefab("Dialog", Dialog);
        Engine.RegisterPrefab("ParkInfo", ParkInfoBar);
        // The ExitGame prefab has Yes, No and MoreGames buttons, all answered by its own ExitGame
        // script.
        Engine.RegisterPrefab("ExitGame", () =>
        {
            ExitGame exit = Ui("ExitGame").gameObject.AddComponent<ExitGame>();
            exit.moreGamesPublisherPageFlag = true;
            Press("Yes", exit.transform, exit.Yes);
            Press("No", exit.transform, exit.No);
            Press("MoreGames", exit.transform, exit.OnMoreGames);
            return exit.gameObject;
        });
        RegisterLevel();
        // The InitCity object is marked DontDestroyOnLoad, so it outlives later scene loads.
        Engine.RegisterScene("InitCity", () => Object.DontDestroyOnLoad(Obj("InitCity"))); // added once for the whole game
    }

    /// <summary>
    /// SetParent with false keeps local values, so a new object sits at local zero under its
    /// parent. With a null parent it is a root object.
    /// </summary>
    static GameObject Obj(string name, Transform parent = null)
    {
        var g = new GameObject(name);
        g.transform.SetParent(parent, false);
        return g;
    }

    static RectTransform Ui(string name, Transform parent = null) => Obj(name, parent).AddComponent<RectTransform>();
    static T Add<T>(string name, Transform parent = null) where T : Component => Obj(name, parent).AddComponent<T>();
    /// <summary>
    /// The sprite carries a name only and has no image.
    /// </summary>
    static Sprite Art(string name) => new Sprite { name = name };

    /// <summary>A button wired as the editor wires its onClick: to a script's method.</summary>
    static Button Press(string name, Transform parent, UnityAction call)
    {
        Button b = Add<Button>(name, parent);
        // The listener is stored persistently, as a scene file would store it.
        UnityEventTools.AddPersistentListener(b.onClick, call);
        return b;
    }

    static Text Label(string name, Transform parent, string text = "")
    {
        Text t = Add<Text>(name, parent);
        t.text = text;
        return t;
    }

    /// <summary>A panel moved by a UITween of that name: hidden at scale 0, shown at scale 1.</summary>
    static UITween Panel(string name, Transform parent, string tweenName)
    {
        UITween t = Add<UITween>(name, parent);
        t.tweenName = tweenName;
        // Scale 0 is both the hidden scale and the starting scale. The panel therefore starts
        // hidden, and the host's Shown treats its buttons as not shown.
        t.hideScale = t.transform.localScale = Vector3.zero;
        return t;
    }

    /// <summary>The screen's canvas, with the "FWindow" object that dialogs attach to.</summary>
    static Transform Canvas()
    {
        RectTransform canvas = Ui("Canvas");
        Ui("FWindow", canvas);
        return canvas;
    }

    /// <summary>
    /// Builds the coin display: its text, its background, and an add button that calls OnShop. Two
    /// sprites are stored, one for when the add button is available and one for when it is not.
    /// </summary>
    static Coins CoinsDisplay(Transform parent)
    {
        Coins coins = Add<Coins>("Coins", parent);
        coins.text = Label("CoinsText", coins.transform);
        coins.bg = Add<Image>("CoinsBg", coins.transform);
        coins.addButton = Press("CoinsAdd", coins.transform, coins.OnShop);
        coins.normalSprite = Art("CoinsBg");
        coins.disableAddButtonSprite = Art("CoinsBgNoAdd");
        return coins;
    }

    static void Cover()
    {
        Transform canvas = Canvas();
        // Setting, Help, Play and the two toggles sit under the Title panel, so they start hidden
        // with it. Settings is a separate hidden panel.
        Cover cover = Add<Cover>("Cover", canvas);
        Transform title = Panel("Title", canvas, "Cover").transform;
        Press("Setting", title, cover.OnSetting);
        Press("Help", title, cover.OnHelp);
        Press("Play", title, cover.OnPlayer);
        // Toggles wire onValueChanged rather than onClick, so the host's tap passes true or false
        // to OnMusic and OnSound.
        UnityEventTools.AddPersistentListener((cover.music = Add<Toggle>("Music", title)).onValueChanged, cover.OnMusic);
        UnityEventTools.AddPersistentListener((cover.sound = Add<Toggle>("Sound", title)).onValueChanged, cover.OnSound);
        Press("Close", Panel("Settings", canvas, "Setting").transform, cover.OnCloseSetting);
        CoinsDisplay(canvas);
    }

    static void Loading()
    {
        LoadingAnimate animate = Add<LoadingAnimate>("LoadingAnimate", Canvas());
        // FindObjectOfType returns whichever Loading object exists when this scene is built, or
        // null if there is none.
        animate.loading = Object.FindObjectOfType<Loading>();
        animate.car = Ui("LoadingCar", animate.transform);
    }

    static GameObject Dialog()
    {
        InfoWindowsCtrl dialog = Ui("Dialog").gameObject.AddComponent<InfoWindowsCtrl>();
        dialog.body = Ui("Body", dialog.transform);
        dialog.info = Label("Info", dialog.body);
        // OK and No both call OnNo.
        dialog.ok = Press("OK", dialog.body, dialog.OnNo).gameObject;
        dialog.yes = Press("Yes", dialog.body, dialog.OnYes).gameObject;
        dialog.no = Press("No", dialog.body, dialog.OnNo).gameObject;
        return dialog.gameObject;
    }
}

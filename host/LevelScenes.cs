// The level select, the game scene "ingame" (the levels' belongscene) and the prefabs a level loads: Level/Level<n>,
// Bus/car<n>, the explosion and the tips. The missions and the world add their parts to Level() and InGame().
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Registers the level select and "ingame" scenes, then a builder for each of the prefab paths
    /// Level/Level1–3 and Bus/car1–3. It ends with five blank prefabs.
    /// </summary>
    static void RegisterLevel()
    {
        Engine.RegisterScene("LevelSelect", LevelSelect);
        Engine.RegisterScene("ingame", InGame);
        for (int i = 1; i <= 3; i++)
        {
            // n is a fresh copy for each pass. A C# for loop shares one i across all passes, so
            // lambdas that captured i would all see its final value, 4.
            int n = i;
            Engine.RegisterPrefab("Level/Level" + n, () => Level(n).gameObject);
            Engine.RegisterPrefab("Bus/car" + n, () => Motorcycle("car" + n));
        }
        // Each name becomes an empty object of that name. A foreach variable is new on each pass,
        // so each lambda keeps its own name.
        foreach (string blank in new[] { "fireExplosionBase", "Tip1", "Tip1-2", "Tip2", "Tip3" })
            Engine.RegisterPrefab(blank, () => Obj(blank));
    }

    /// <summary>
    /// Builds two level buttons. Each is a Text with a Button added, and its onClick passes its
    /// index, 0 or 1, to OnSelectLevel. Each button has a lock image as its child.
    /// </summary>
    static void LevelSelect()
    {
        Transform canvas = Canvas();
        PageSelect select = Add<PageSelect>("PageSelect", canvas);
        select.levelTexts = new Text[2];
        select.levelLocks = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            select.levelTexts[i] = Label("LevelButton" + i, canvas);
            UnityEventTools.AddIntPersistentListener(select.levelTexts[i].gameObject.AddComponent<Button>().onClick, select.OnSelectLevel, i);
            select.levelLocks[i] = Add<Image>("Lock" + i, select.levelTexts[i].transform).gameObject;
        }
        Press("NextPage", canvas, select.OnNextPage);
        Press("PrePage", canvas, select.OnPrePage);
        // The page dots refer back to the selector and are given two sprites, one for the chosen
        // page and one for the others.
        PagePoint1 dots = Add<PagePoint1>("PagePoint", canvas);
        dots.selector = select;
        dots.choosePoint = Art("PointChoose");
        dots.noChoosePoint = Art("Point");
    }

    /// <summary>
    /// Builds the game rule with its cameras and traffic centre, the HUD and its panels, and then
    /// the world.
    /// </summary>
    static void InGame()
    {
        CarParkGameRule rule = Add<CarParkGameRule>("GameRule");
        // The rule's three camera names are the first three of the follow camera's seven.
        rule.cameraList = new[] { "Camera1", "Camera2", "FirstView" };
        rule.trafficCtrlCenter = Add<TrafficCtrlCenter>("TrafficCtrlCenter");
        SmoothFollow follow = rule.followCamera = Add<SmoothFollow>("FollowCamera");
        follow.cameraNames = new[] { "Camera1", "Camera2", "FirstView", "Dead", "RotationCamera", "RightSide", "LeftSide" };
        // Positions pair with cameraNames index by index. For example, "FirstView" is at (0, 0.6,
        // 0.3), "RightSide" at (4, 1.5, 0) and "LeftSide" at its mirror, (-4, 1.5, 0).
        follow.cameraPositions = new[] { new Vector3(0, 2, -5), new Vector3(0, 6, -9), new Vector3(0, 0.6f, 0.3f),
            new Vector3(0, 10, -6), new Vector3(0, 2, -6), new Vector3(4, 1.5f, 0), new Vector3(-4, 1.5f, 0) };
        FollowCameraRotation rotation = follow.gameObject.AddComponent<FollowCameraRotation>();
        // The Main Camera is a child of CameraParent, which is a child of the follow camera, so it
        // moves with both.
        rotation.normalTargetCameraParent = Obj("CameraParent", follow.transform).transform;
        rotation.targetCamera = Add<Camera>("Main Camera", rotation.normalTargetCameraParent);

        Transform canvas = Canvas();
        // The HUD and the game rule each refer to the other.
        CarParkUICtrl ui = rule.uiCtrl = Add<CarParkUICtrl>("HUD", canvas);
        ui.gameRule = rule;
        ui.speedInfo = Label("Speed", canvas).gameObject.AddComponent<SpeedInfo>();
        ui.gameTimeText = Label("Time", canvas);
        ui.goodText = Label("Goods", canvas);
        // The info Text sits on the ShowInfo tween panel itself, so it starts at scale 0.
        ui.infoText = Panel("Info", canvas, "ShowInfo").gameObject.AddComponent<Text>();
        ui.pause = Panel("Pause", canvas, "Pause").gameObject;
        ui.fail = Panel("Fail", canvas, "Fail").gameObject;
        ui.win = Panel("Win", canvas, "win").gameObject;
        // The win panel holds the bonus labels and five tween panels, each named after its own
        // tween.
        Transform win = ui.win.transform;
        ui.starBonue = Label("StarBonus", win);
        ui.timeBonus = Label("TimeBonus", win);
        ui.totalBonus = Label("TotalBonus", win);
        ui.starInfo = Label("StarInfo", win);
        ui.timeInfo = Label("TimeInfo", win);
        foreach (string tween in new[] { "Star1", "Star2", "Star3", "winOver", "winOverButton" }) Panel(tween, win, tween);
        // Each panel's own buttons: resume, next level, restart, menu, level select.
        Press("Resume", ui.pause.transform, rule.HidePause);
        // Find needs the winOverButton panel made by the loop above, so this line must come after
        // it.
        Press("Next", win.Find("winOverButton"), rule.OnNextLevel);
        // The three panels each get Restart, Menu and LevelSelect buttons with the same targets. A
        // tap therefore picks among whichever of them are shown.
        foreach (Transform panel in new[] { ui.pause.transform, ui.fail.transform, win.Find("winOverButton") })
        {
            Press("Restart", panel, rule.OnReset);
            Press("Menu", panel, rule.OnMenu);
            Press("LevelSelect", panel, rule.OnLevelSelect);
        }
        // These panels start both inactive and at scale 0.
        foreach (GameObject panel in new[] { ui.pause, ui.fail, ui.win }) panel.SetActive(false);
        ui.blackmask = Add<Image>("BlackMask", canvas).gameObject;
        ui.skipButton = Press("Skip", canvas, rule.SkipThePasagerWalkAnimator);
        ui.controlButtonsRoot = Ui("ControlButtons", canvas);
        Press("PauseButton", ui.controlButtonsRoot, rule.ShowPause);
        Press("CameraButton", ui.controlButtonsRoot, rule.CameraNextChange);
        // World gets the canvas so that the mini-map can sit on the HUD.
        World(canvas);
    }

    /// <summary>A level: its start point (where the motorcycle stands) and final point.</summary>
    static LevelCreator Level(int n)
    {
        // Level n's start point is at x = 20n with a yaw of 90(n − 1), and its final point is 200
        // further along z. For example, level 2 starts at (40, 0, 0) facing 90° and ends at (40,
        // 0, 200).
        LevelCreator level = Add<LevelCreator>("Level" + n);
        level.startPoint = Add<StartPoint>("StartPoint", level.transform).gameObject;
        level.startPoint.transform.localPosition = new Vector3(20 * n, 0, 0);
        level.startPoint.transform.localEulerAngles = new Vector3(0, 90 * (n - 1), 0);
        level.finalPoint = Obj("FinalPoint", level.transform);
        level.finalPoint.transform.localPosition = new Vector3(20 * n, 0, 200);
        // Missions adds the level's map and garage and returns the same level.
        return Missions(level, n);
    }

    /// <summary>A motorcycle: rider, passenger seat and walking paths, first-person mount, body and camera target.</summary>
    static GameObject Motorcycle(string name)
    {
        // The bike is tagged Player and put on the Vehicle layer, which the garage door trigger
        // also names.
        GameObject bike = Obj(name);
        bike.tag = "Player";
        bike.layer = LayerMask.NameToLayer("Vehicle");
        bike.AddComponent<Rigidbody>();
        bike.AddComponent<RMCRealisticMotorcycleController>();
        bike.AddComponent<MotorCrash>();
        bike.AddComponent<MiniMapPoint>().type = MiniMapPoint.MiniPointType.Player;
        MotorDriverAnimator driver = bike.AddComponent<MotorDriverAnimator>();
        // The passenger seat is 1 up and 0.5 behind the bike's origin.
        driver.passagerTargetTransform = Point("PassagerSeat", bike.transform, new Vector3(0, 1, -0.5f));
        // Left side [0], right [1]; getting on walks from the side to the seat, getting off the other way.
        driver.passagerGetOnPath = new Transform[2];
        driver.passagerGetOffPath = new Transform[2];
        for (int i = 0; i < 2; i++)
        {
            // side is −1 for i = 0 (left) and +1 for i = 1 (right). Get-on walks from x = ±2 in to
            // ±0.6, and get-off walks the same two points in reverse.
            float side = 2 * i - 1;
            Transform on = driver.passagerGetOnPath[i] = Obj("GetOnPath" + i, bike.transform).transform;
            Transform off = driver.passagerGetOffPath[i] = Obj("GetOffPath" + i, bike.transform).transform;
            Point("Point0", on, new Vector3(2 * side, 0, -0.5f));
            Point("Point1", on, new Vector3(0.6f * side, 0, -0.5f));
            Point("Point0", off, new Vector3(0.6f * side, 0, -0.5f));
            Point("Point1", off, new Vector3(2 * side, 0, -0.5f));
        }
        // The first-person mount is 1.6 up and 0.2 forward, and it starts disabled.
        MotorDriverFirstView view = bike.AddComponent<MotorDriverFirstView>();
        view.currentTransform = Point("FirstView", bike.transform, new Vector3(0, 1.6f, 0.2f));
        view.enabled = false;
        // With its centre at 0.7 and a height of 1.4, the body box spans y from 0 to 1.4. It is
        // 0.8 wide and 2 long.
        Collider body = Add<Collider>("Body", bike.transform);
        body.center = new Vector3(0, 0.7f, 0);
        body.size = new Vector3(0.8f, 1.4f, 2);
        Point("CameraTarget", bike.transform, new Vector3(0, 1, 0));
        return bike;
    }

    /// <summary>
    /// Makes an empty object at a local position under parent. With a null parent it is a root
    /// object, and the position is a world position.
    /// </summary>
    static Transform Point(string name, Transform parent, Vector3 localPosition)
    {
        Transform t = Obj(name, parent).transform;
        t.localPosition = localPosition;
        return t;
    }
}

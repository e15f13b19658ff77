/*
 * Checks the level select pages and the game scene: which levels can start, how a level sets up
 * its motorcycle, camera and HUD, when the rider gets control, and how time-outs, crashes, pause
 * and camera changes play out. Ride sets the level and waits past the opening, so tests that use
 * it begin with control already given.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : GameTest
{
    [Fact]
    public void LevelSelectPagesLevelsAndStartsOnlyUnlockedOnes()
    {
        // Only levels 1 and 3 are open, so level 2's button shows its lock, and choosing it leaves
        // the scene unchanged.
        Main.Sington().GetNowLevelData(3).isunlcok = true;
        User.nowScene = "";
        Load("LevelSelect");
        Run("wait 0.2");
        var dots = Get<PagePoint1>("PagePoint");
        Assert.Equal(2, dots.points.Count);
        Assert.Equal("2", Get<Text>("LevelButton1").text);
        Assert.True(!Shown("Lock0") && Shown("Lock1"));
        Run("tap PageSelect OnSelectLevel 1");
        Assert.Equal("LevelSelect", Application.loadedLevelName);
        // The second next-page tap, made at the last page, changes nothing, and that page holds
        // only level 3.
        Run("tap PageSelect OnNextPage", "tap PageSelect OnNextPage");
        Assert.Equal("3", Get<Text>("LevelButton0").text);
        Assert.False(Shown("LevelButton1"));
        Assert.Same(dots.choosePoint, dots.points[1].sprite);
        dots.Creat(); // again, as when the page count changes
        Run("wait 0.1");
        Assert.Equal(2, dots.points.Count);
        Run("tap PageSelect OnPrePage");
        Assert.Equal("1", Get<Text>("LevelButton0").text);
        // Choosing level 3 saves it as the current level and ingame as the current scene.
        Run("tap PageSelect OnNextPage", "tap PageSelect OnSelectLevel 0", "wait 1.5");
        Assert.Equal("ingame", Application.loadedLevelName);
        Assert.Equal(3, User.nowlevel);
        Assert.Equal("ingame", User.nowScene);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void LevelStartsWithItsMotorcycleAndGivesControlAfterTheOpening()
    {
        User.nowlevel = 2;
        User.nowcar = "car2";
        Load("ingame");
        CarParkGameRule rule = Rule;
        // The spawned motorcycle takes the start point's position and rotation, and the follow
        // camera aims at its CameraTarget child.
        Transform start = Get<LevelCreator>("Level2(Clone)").startPoint.transform;
        Assert.Equal("car2(Clone)", rule.userCar.name);
        Assert.Equal(start.position, rule.userCar.transform.position);
        Assert.Equal(start.rotation.eulerAngles, rule.userCar.transform.eulerAngles);
        Assert.Same(rule.userCar.transform.Find("CameraTarget"), rule.followCamera.target);
        Assert.Equal("0/3", Get<Text>("Goods").text);
        Assert.Equal("03:19", Get<Text>("Time").text);
        // The control buttons stay at zero scale through the opening and reach full size once
        // control is given after 1 s; by then the skip button is gone.
        Assert.Equal(Vector3.zero, GameObject.Find("ControlButtons").transform.localScale);
        Run("wait 1");
        Assert.True(rule.userCar.canControl);
        Assert.Equal(Vector3.one, GameObject.Find("ControlButtons").transform.localScale);
        Assert.StartsWith("no such button", Run("tap GameRule SkipThePasagerWalkAnimator", "wait 2"));
        // Two seconds on, the camera must sit within 0.5 of the offset (−5, 2, 0) from its target.
        Assert.True((rule.followCamera.transform.position - rule.followCamera.target.position - new Vector3(-5, 2, 0)).magnitude < 0.5f);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void RidingShowsTheSpeedAndTheTimeOnTheHud()
    {
        CarParkGameRule rule = Ride();
        Vector3 start = Bike.position;
        Run("axis Vertical 1", "wait 2.5");
        Assert.Equal(((int)rule.userCar.Speed).ToString(), Text("Speed"));
        Assert.InRange((Bike.position - start).magnitude, 24, 26); // 8 m/s² for 2.5 s
        // Level 1's clock runs 180 s from the load, as the time-out test shows; Ride's 1 s plus
        // 2.5 s leaves 176.5 s, shown as 02:56.
        Assert.Equal("02:56", Text("Time"));
    }

    [Fact]
    public void TimeOutShowsTheTextThenTheFailPanelOnce()
    {
        CarParkGameRule rule = Ride();
        int ads = SDKManager.InterstitialsShown;
        // Ride's 1 s plus 179 s reaches 00:00; the Fail panel follows 1.1 s later and stops time,
        // and one more interstitial is shown after that.
        Run("wait 179");
        Assert.Equal("00:00", Get<Text>("Time").text);
        Assert.Equal("Time Out!", Get<Text>("Info").text);
        Assert.Contains("TimeOut", MasterAudio.Played);
        Assert.False(Shown("Fail"));
        Run("wait 1.1");
        Assert.True(Shown("Fail"));
        Assert.Equal(0, Time.timeScale);
        Run("wait 2");
        Assert.Equal(ads + 1, SDKManager.InterstitialsShown);
    }

    [Fact]
    public void OnlyAFastHitOnSolidNonGroundCrashes()
    {
        CarParkGameRule rule = Ride();
        rule.motorDriverFirstView = null; // a model with no first-person mount
        Vector3 at = rule.userCar.transform.position;
        // A box 3 m ahead on layer 0 and one 8 m ahead on layer 9 are both passed without a crash,
        // as the position and Camera1 after 1.5 s show; only the box 20 m ahead, reached at higher
        // speed, crashes.
        foreach (var (z, layer) in new[] { (3, 0), (8, 9), (20, 0) })
        {
            Collider box = new GameObject("Box").AddComponent<Collider>();
            box.gameObject.layer = layer;
            box.transform.position = at + new Vector3(0, 0, z);
            box.size = new Vector3(10, 5, 1);
        }
        Run("axis Vertical 1", "wait 1.5");
        Assert.True(rule.userCar.transform.position.z > at.z + 8);
        Assert.Equal("Camera1", rule.followCamera.cameraName);
        Run("wait 1");
        // The crash runs in steps: the Dead camera, then 2 s later the motorcycle is gone with an
        // explosion, 3 s later the crash text, and 2.1 s after that Fail.
        Assert.Equal("Dead", rule.followCamera.cameraName);
        Run("wait 2");
        Assert.False(rule.userCar.gameObject.activeSelf);
        Assert.True(Shown("fireExplosionBase(Clone)"));
        Assert.Contains("explosion", MasterAudio.Played);
        Run("wait 3");
        Assert.Equal(rule.crashInfo, Get<Text>("Info").text);
        Run("wait 2.1");
        Assert.True(Shown("Fail"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void PauseOnlyWhileRidingAndItsMenuGoesOn()
    {
        Load("ingame");
        // Before control is given, neither pause nor the back key opens anything.
        Run("tap GameRule ShowPause", "key Escape");
        Assert.False(Shown("Pause") || Shown("ExitGame"));
        Run("wait 1", "tap GameRule ShowPause");
        Assert.True(Shown("Pause"));
        Assert.Equal(0, Time.timeScale);
        Run("tap GameRule HidePause", "wait 1.1");
        Assert.False(Shown("Pause"));
        // Hiding the pause restores timeScale 1, as does leaving through the menu; reset builds a
        // new game rule.
        Assert.Equal(1, Time.timeScale);
        CarParkGameRule rule = Rule;
        Run("tap GameRule ShowPause", "tap GameRule OnReset", "wait 1.5");
        Assert.NotSame(rule, Rule);
        Run("wait 1", "tap GameRule ShowPause", "tap GameRule OnMenu", "wait 1.5");
        Assert.Equal("Cover", Application.loadedLevelName);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void CamerasCycleWhileRidingAndFirstViewMountsTheRider()
    {
        Load("ingame");
        CarParkGameRule rule = Rule;
        Transform camera = GameObject.Find("Main Camera").transform;
        // The first change comes before control and is ignored, so one change after it gives
        // Camera2, the next mounts the first-person view at the rider, and the next returns to
        // Camera1 under its normal parent.
        Run("tap GameRule CameraNextChange", "wait 1", "tap GameRule CameraNextChange");
        Assert.Equal("Camera2", rule.followCamera.cameraName);
        Run("tap GameRule CameraNextChange");
        Assert.True(rule.motorDriverFirstView.enabled);
        Assert.Equal(rule.motorDriverFirstView.currentTransform.position, camera.position);
        Run("tap GameRule CameraNextChange");
        Assert.Equal("Camera1", rule.followCamera.cameraName);
        Assert.Same(rule.followCameraRotation.normalTargetCameraParent, camera.parent);
    }
}

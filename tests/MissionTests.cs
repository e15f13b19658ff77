/*
 * Plays whole missions through the scripted engine. Each test starts a ride, moves the motorcycle
 * onto parking areas, the garage or the skid mark, lets simulated time pass with wait commands,
 * and then checks camera names, control flags, UI text, tween scales, money and played audio.
 * Place is the step shared by nearly every test: it sets position, facing and velocity together
 * before waiting, so each wait counts from the moment the bike arrives. PickUp and DropOff wrap
 * Place with fixed waits of 8 and 7 seconds.
 */
using UnityEngine;
using Xunit;

public class MissionTests : GameTest
{
    /// <summary>
    /// Read again on every access, so after a passenger gets off, later reads no longer return it.
    /// </summary>
    static Passager Rider => Rule.userCarDriverAnimator.currentPassager;
    static T Find<T>() where T : Object => Object.FindObjectOfType<T>();
    static Vector3 Scale(string name) => GameObject.Find(name).transform.localScale;

    // The motorcycle at a place, heading along z at a speed, as the player would ride there.
    static void Place(Vector3 at, string wait, float speed = 0)
    {
        Bike.position = at;
        // Facing flips to -z for a negative speed so heading and velocity agree; a zero speed
        // faces +z.
        Bike.forward = Vector3.forward * (speed < 0 ? -1 : 1);
        // Set after the move, so the bike arrives already moving at the given speed.
        Rule.userCar.GetRigid.velocity = Vector3.forward * speed;
        Run("wait " + wait);
    }

    static void PickUp() => Place(Find<ParkingGetOnArea>().transform.position, "8");
    static void DropOff() => Place(Find<ParkingGetOffArea>().transform.position, "7");

    [Fact]
    public void ParkingFillsTheBarOnlyWhileStillInTheCentre()
    {
        var rule = Ride();
        var parent = new GameObject();
        // The spawned area sits under a fresh parent so the test can see the parent deactivated
        // once the bus parking completes.
        var bus = Object.Instantiate(LevelMap.GetInstance().motorGetOffAreaPrefab).GetComponent<ParkArea>();
        bus.busParkingArea = true;
        bus.transform.SetParent(parent.transform);
        bus.gameObject.SetActive(true);
        Place(bus.transform.position, "2.1");
        Assert.False(rule.userCar.canControl || parent.activeSelf || rule.followCamera.cameraName != "Camera2");

        var area = Find<ParkingGetOnArea>().GetComponent<ParkArea>();
        Place(area.transform.position, "1");
        // Precision 1 compares at one decimal: one second still in the centre fills half the bar,
        // so a full bar takes about 2 s.
        Assert.Equal(0.5f, Get<ParkInfo>("ParkInfo(Clone)").bar.fillAmount, 1);
        // Each case breaks one condition: 1.8 m off in x, 1.9 m off in z, moving at 4, or 20 m
        // away, and each must leave progress at zero.
        foreach (var (x, z, speed) in new[] { (1.8f, 0f, 0f), (0, 1.9f, 0), (0, 0, 4f), (0, 20, 0) })
        {
            Place(area.transform.position + new Vector3(x, 0, z), "0.2", speed);
            Assert.Equal(0, area.progress);
        }
        Assert.False(Shown("ParkInfo(Clone)"));
        // Back in the centre and still for 3.1 s, longer than the roughly 2 s fill, the waiting
        // passenger starts getting on.
        Place(area.transform.position, "3.1");
        Assert.True(area.GetComponent<ParkingGetOnArea>().currentPasssager.isGettingOn);
    }

    [Fact]
    public void APassengerFacesTheMotorcycleWalksOnAndIsSeated()
    {
        var rule = Ride();
        var area = Find<ParkingGetOnArea>();
        var passager = area.currentPasssager.transform;
        Place(area.transform.position, "0.1");
        // Forward must match the unit vector toward the bike within 0.01 after only 0.1 s, so the
        // turn is immediate.
        Assert.True((passager.forward - (Bike.position - passager.position).normalized).magnitude < 0.01f);
        Run("wait 3.1");
        Assert.True(Rider.isGettingOn && rule.followCamera.cameraName == "LeftSide");
        Assert.False(rule.userCar.canControl || Shown("Skip"));
        Run("wait 0.5");
        Assert.True(Shown("Skip"));
        for (int i = 0; i < 50; i++, Run("wait 0.1")) // it walks on from its own side, not through the motorcycle
            Assert.True(Bike.InverseTransformPoint(passager.position).x > -0.01f);
        Assert.Same(rule.userCarDriverAnimator.passagerTargetTransform, passager.parent);
        // !area uses Unity's destroyed-object test: the pick-up area is gone once the passenger is
        // seated.
        Assert.True(rule.userCar.canControl && !Shown("Skip") && !area && Shown("Tip1-2(Clone)"));
        Assert.Equal("Camera1", rule.followCamera.cameraName);
    }

    [Fact]
    public void GarageDoorOpensOnlyNearTheActiveFinalPointAndCapsTheWrongWay()
    {
        var rule = Ride();
        var door = Get<DoorTrigger>("GarageDoor");
        Vector3 garage = door.transform.position;
        // Coming in along +z at 20 m/s with the final point still inactive must neither open the
        // door nor start the win.
        Place(garage - new Vector3(0, 0, 20), "2", 20);
        Assert.False(door.inOpenFlag || rule.checkShowWin);
        rule.finalPoint.SetActive(true);
        // From 7 m on the far side heading -z at 20 m/s, once the final point is active.
        Place(garage + new Vector3(0, 0, 7), "0.6", -20);
        Assert.Equal(4, Get<UITween>("Door").transform.localPosition.y);
        Assert.InRange(rule.userCar.GetRigid.velocity.magnitude, 0.8f, 2); // capped to 2, then rolling out
        // Slow into the skid zone, it is set on the mark and brakes to rest there before the cheer.
        Place(garage + new Vector3(0, 0, 1), "3", -2);
        Assert.Equal(0, rule.userCar.Speed);
        Assert.InRange(Bike.position.z - GameObject.Find("SkidTarget").transform.position.z, 0, 4.2f); // 11.1 m/s braked at 15 m/s²
        Assert.Contains("LevelComplete", MasterAudio.Played);
    }

    [Fact]
    public void ALevelIsRiddenFromItsStartToTheWinPanel()
    {
        var rule = Ride();
        // Braked past a stop and let go, the motorcycle rolls out to rest and parks.
        Place(Find<ParkingGetOnArea>().transform.position, "0", 3);
        // Brake held for 0.4 s then released; the further 7.6 s give the same 8 s as PickUp.
        Run("axis Vertical -1", "wait 0.4", "axis Vertical 0", "wait 7.6");
        // Captured while still seated so the same passenger can be followed after it leaves the
        // bike.
        var passager = Rider;
        var target = Find<ParkingGetOffArea>().passagerTargetTransform.position;
        DropOff();
        Assert.Equal(target, passager.transform.position);
        Assert.Equal("1/2", Text("Goods"));
        // A new pick-up area appears, and the final point stays hidden until the last delivery.
        Assert.True(Find<ParkingGetOnArea>() && !rule.finalPoint.activeSelf);
        // The second passenger skips both walks.
        Place(Find<ParkingGetOnArea>().transform.position, "3.7");
        // The skip is tapped 3.7 s into parking, once the walk has begun; 0.6 s later the rider
        // sits on the seat target.
        Run("tap GameRule SkipThePasagerWalkAnimator", "wait 0.6");
        passager = Rider;
        Assert.Equal(rule.userCarDriverAnimator.passagerTargetTransform.position, passager.transform.position);
        var off = Find<ParkingGetOffArea>();
        target = off.passagerTargetTransform.position;
        Place(off.transform.position, "3.2");
        Run("tap GameRule SkipThePasagerWalkAnimator");
        // The count updates at the tap, before the walk would have ended.
        Assert.Equal("2/2", Text("Goods"));
        Run("wait 0.6");
        Assert.Equal(target, passager.transform.position);
        Assert.True(rule.finalPoint.activeSelf && !Find<ParkingGetOnArea>() && rule.userCar.canControl);

        // 46 m short of the skid mark, 4 s of full throttle carries the bike into the skid zone.
        Place(GameObject.Find("SkidTarget").transform.position - new Vector3(0, 0, 46), "0");
        Run("axis Vertical 1", "wait 4", "axis Vertical 0");
        Assert.False(Get<MotorSkidPosition>("SkidZone").enabled || rule.userCar.canControl);
        Assert.True(rule.userCarDriverAnimator.wheelSkidAnyway && rule.followCamera.cameraName == "LeftSide");
        Run("wait 2");
        Assert.False(rule.userCarDriverAnimator.wheelSkidAnyway || rule.userCar.Speed > 0);
        Assert.Contains("LevelComplete", MasterAudio.Played);
        Run("wait 2");
        // The win pauses the game clock; the later waits still play the star and button tweens to
        // full scale.
        Assert.True(Shown("Win") && Time.timeScale == 0);
        Run("wait 3");
        foreach (string tween in new[] { "Star1", "Star2", "Star3", "winOver", "winOverButton" })
            Assert.Equal(Vector3.one, Scale(tween));
        Assert.Equal("400", Text("TotalBonus"));
        // Consistent with a starting balance of 1000: 1000 + 400 = 1400.
        Assert.Equal(1400, User.money);
        Assert.True(Main.Sington().GetNowLevelData(2).isunlcok);
        Assert.Contains("1", RatemeLevelHandler.Levels);
        Run("tap GameRule OnNextLevel", "wait 1.5");
        Assert.Equal("Garage", Application.loadedLevelName);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TheClockStopsAtTheWinSoNoTimeOutFollows()
    {
        var rule = Ride();
        // One mission and no final point, so the single drop-off starts the win directly.
        rule.levelCreator.missionCount = 1;
        rule.levelCreator.finalPoint = null;
        PickUp();
        Place(Find<ParkingGetOffArea>().transform.position, "5"); // the win has begun
        // One second left: if the clock kept running, the 3 s wait would end in Fail.
        rule.time = 1;
        Run("wait 3");
        Assert.True(Shown("Win") && !Shown("Fail"));
    }

    [Fact]
    public void WinningTheLastLevelWithNoFinalPointPaysForNewStarsOnly()
    {
        // Level 3 already holds one star and this win earns two, so Star3 stays at zero scale and
        // the bonus is 250, which takes 1000 to 1250.
        Main.Sington().GetNowLevelData(3).nowStars = 1;
        var rule = Ride(3);
        rule.levelCreator.missionCount = 1;
        rule.levelCreator.finalPoint = null;
        PickUp();
        rule.time = 100;
        DropOff();
        Run("wait 5.5");
        Assert.Equal(Vector3.zero, Scale("Star3"));
        Assert.Equal("250", Text("TotalBonus"));
        Assert.Equal(1250, User.money);
        Assert.Equal(2, Main.Sington().GetNowLevelData(3).nowStars);
        Run("tap GameRule OnNextLevel", "wait 1.5");
        // Winning this level leads to Cover rather than Garage.
        Assert.Equal("Cover", Application.loadedLevelName);
    }
}

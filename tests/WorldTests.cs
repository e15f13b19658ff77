/*
 * Checks world systems in the same scripted engine: traffic cars on spline paths and their ghost
 * mode, the mini map, dancing bystanders, getting into and out of a vehicle, city setup after a
 * reset, lamp culling and cycling decoration colours, and editor menu commands on the level map
 * and roads. Most tests start a ride, move the bike by setting its position directly, step time,
 * and read component fields. Near, Is and Names are the shared tolerance and formatting helpers
 * behind the assertions.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WorldTests : GameTest
{
    /// <summary>
    /// Distance test with a default tolerance of 0.3.
    /// </summary>
    static bool Near(Vector3 a, Vector3 b, float by = 0.3f) => (a - b).magnitude < by;
    /// <summary>
    /// Compares RGB only, ignoring alpha, as a vector distance under 0.1.
    /// </summary>
    static bool Is(Color a, Color b) => Near(new Vector3(a.r, a.g, a.b), new Vector3(b.r, b.g, b.b), 0.1f);
    /// <summary>
    /// Joins names with spaces so an ordered list compares as one string.
    /// </summary>
    static string Names(IEnumerable<Component> list) => string.Join(" ", list.Select(c => c.name));

    [Fact]
    public void TrafficDrivesStopsAndGhosts()
    {
        Ride();
        AICar car = Get<AICar>("AICar0"), other = Get<AICar>("AICar1");
        float d = car.nowDistance;
        Run("wait 2");
        // While the bike is far away the car runs as a ghost yet still advances more than 5.9 m in
        // 2 s.
        Assert.True(car.isGhost && car.nowDistance > d + 5.9f);
        d = car.nowDistance;
        Vector3 middle = Bike.position = new Vector3(-80, 0, 30);
        Engine.Step(Program.Frame);
        // Interpolate(DistanceToTF(d)) turns the path distance d into a point: the car turns solid
        // exactly where its ghost distance put it.
        Assert.True(!car.isGhost && Near(car.path.Interpolate(car.path.DistanceToTF(d)), car.transform.position));
        Run("wait 6");
        Assert.True(car.path.name == "Road1" && Near(new Vector3(-60, 0, 48.5f), car.transform.position, 1));
        // Something ahead stops it till 4 s after it goes.
        Bike.position = car.transform.position + car.transform.forward * 3.5f;
        Run("wait 3");
        Vector3 at = car.transform.position;
        Bike.position = middle;
        // 3.9 s and then 0.2 s more bracket the 4 s restart delay.
        Run("wait 3.9");
        Assert.True(!car.isRun && Near(at, car.transform.position));
        Run("wait 0.2");
        Assert.True(car.isRun);
        // So does a vehicle's hit; off the ground it stays.
        Bike.position = other.transform.position - other.transform.forward * 1.5f;
        Run("wait 0.1");
        // Lifted 5 m; 6 s is past the 4 s delay, yet the car stays stopped.
        other.transform.position += Vector3.up * 5;
        Run("wait 6");
        Assert.False(other.isRun);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void ACarAheadIsMetAndACarLeftBehindTurnsGhostOnce()
    {
        Ride();
        AICar car = Get<AICar>("AICar0");
        Run("wait 27"); // a ghost on the loop's bottom road, driving west
        int turns = 0;
        float nearest = 100;
        // Steps one frame at a time and counts each flip of isGhost once, because ghost is
        // refreshed after every step. It tracks the nearest distance only while the car is solid.
        void Watch(float seconds)
        {
            for (bool ghost = car.isGhost; seconds > 0; seconds -= Program.Frame, ghost = car.isGhost)
            {
                Engine.Step(Program.Frame);
                if (car.isGhost != ghost) turns++;
                if (!car.isGhost) nearest = Mathf.Min(nearest, Vector3.Distance(car.transform.position, Bike.position));
            }
        }
        Bike.position = Vector3.zero; // 61 m behind it
        Bike.forward = -Vector3.right;
        // Quarter throttle westward follows the car.
        Run("axis Vertical 0.25");
        Watch(9.4f);
        Assert.True(nearest < 10 && turns == 1); // met, short of hitting it
        // Turned east from rest at full throttle, the bike leaves the car behind.
        Bike.forward = Vector3.right;
        Rule.userCar.GetRigid.velocity = Vector3.zero;
        Run("axis Vertical 1");
        Watch(5);
        float d = car.nowDistance;
        Watch(2);
        Assert.True(car.isGhost && turns == 2);
        Assert.Equal(6, car.nowDistance - d, 0); // 3 m/s, with no hop
    }

    [Fact]
    public void MiniMapPinsIconsUnderThePlayer()
    {
        Ride();
        var mini = Get<MiniMap>("MiniMap");
        Transform map = mini.map, car = map.Find("AICar0");
        // The map is offset by -20 in x, and the icon sits at (-50, 50).
        Assert.True(map.localPosition == new Vector3(-20, 0, 0) && car.position == new Vector3(-50, 50, 0));
        Assert.Equal(270, car.localEulerAngles.z, 1);
        // Tiles once, behind the icons.
        Assert.Equal("Block-40 Block-80 AICar0", Names(map.GetComponentsInChildren<Image>().Take(3)));
        // With the bike at z 40, the map shifts to y -40 to keep the player under it.
        Bike.position = new Vector3(0, 0, 40);
        mini.useRange = true;
        var jeep = Get<MiniMapPoint>("Jeep");
        // Disabling a point removes both its icon and its entry in points.
        jeep.enabled = false;
        Run("wait 0.1");
        Assert.True(map.localPosition == new Vector3(0, -40, 0) && Mathf.Abs(car.position.magnitude - 50) < 0.01f);
        Assert.True(jeep.inMiniMapUI == null && !mini.points.Contains(jeep));
    }

    [Fact]
    public void BystandersDanceThenWalkUphillAndLeave()
    {
        Ride();
        var man = Get<DancePeople>("Dancer0");
        var anim = man.GetComponent<Animator>();
        Assert.Equal("dance", anim.state);
        // The walk snaps the dancer to its first walk point and switches to IdleWalk at once.
        man.WalkToTarget(man.walkPoints);
        Assert.True(man.transform.position == man.walkPoints[0].position && anim.state == "IdleWalk");
        Run("wait 4");
        Assert.True(anim.state == "UphillWalk" && man.transform.position.y > 0.3f);
        Run("wait 3");
        // About 7 s after starting the walk, the dancer is deactivated.
        Assert.False(man.gameObject.activeSelf);
    }

    [Fact]
    public void VRidesTheVehicleAndCLeavesIt()
    {
        Ride();
        Transform jeep = GameObject.Find("Jeep").transform;
        Run("key V", "wait 1.5");
        Assert.False(jeep.GetComponent<VehicleController>().isCanUse); // away from its zone
        // 2 m to the jeep's side, inside its zone.
        Bike.position = jeep.position + new Vector3(2, 0, 0);
        Run("axis Vertical 1", "key V", "wait 0.5");
        // Half a second in, the fade is still showing and the jeep has not yet moved from z -20.
        Assert.True(Get<Image>("FadeEffect").color.a > 0.4f && jeep.position.z == -20);
        Run("wait 1");
        // The held Vertical 1 has driven the jeep forward past z -17.
        Assert.True(jeep.GetComponent<VehicleController>().isCanUse && jeep.position.z > -17);
        Run("key C", "wait 1");
        // After leaving with C and 1 s of settling, the jeep must stay put for the next second.
        Vector3 at = jeep.position;
        Run("wait 1");
        Assert.Equal(at, jeep.position);
    }

    [Fact]
    public void CityCheckAddsInitCityOnce()
    {
        Ride();
        Run("tap GameRule ShowPause", "tap GameRule OnReset", "wait 1.5"); // the game scene again
        // After the reload, exactly one InitCity exists.
        Assert.Single(Object.FindObjectsOfType<Transform>(), t => t.name == "InitCity");
    }

    [Fact]
    public void DecorationsLoopAndLampLightsWhileSeen()
    {
        Load("ingame");
        Material door = Get<Renderer>("ColorDoor").material, pai = Get<Renderer>("Pai").material;
        var light = Get<Light>("Disco");
        var lamp = Get<LampCull>("Lamp").light;
        Assert.True(lamp.enabled); // its renderer is shown
        // Hiding the lamp's renderer switches its light off within 0.2 s.
        Get<Renderer>("Lamp").enabled = false;
        Run("wait 0.2");
        // The door steps through red, yellow and green at half intensity every 0.6 s; Pai goes
        // from half white to white, and the disco light from blue to green.
        Assert.True(!lamp.enabled && Is(door.color, Color.red * 0.5f));
        Run("wait 0.6");
        Assert.True(Is(door.color, Color.yellow * 0.5f) && Is(pai.color, Color.white * 0.5f));
        Run("wait 0.6");
        Assert.True(Is(door.color, Color.green * 0.5f) && Is(pai.color, Color.white) && Is(light.color, Color.blue));
        Run("wait 0.6");
        Assert.True(Is(light.color, Color.green));
    }

    [Fact]
    public void EditorMenusListTheLevelsPointsAndTheRoads()
    {
        Load("ingame");
        var map = Get<LevelMap>("LevelMap");
        map.motorMissionPointList.Clear();
        // Rebuilds the cleared list from the level map's children, in child order.
        Run("menu LevelMap SearchChildrenTrashPointList");
        var all = map.motorMissionPointList;
        Assert.Equal("MissionPoint0 MissionPoint1 MissionPoint2 MissionPoint3", Names(all));
        // Running GetPointList afterwards leaves the count at 4, with no duplicates added.
        Run("menu LevelMap GetPointList");
        Assert.Equal(4, all.Count);
        // With 65 and 10 around the first point, only MissionPoint1 and MissionPoint2 are
        // returned; a null list gives null.
        Assert.Equal("MissionPoint1 MissionPoint2", Names(map.GetAvailableMotorMissionPointList(all, all[0].transform, 65, 10)));
        Assert.Null(map.GetAvailableMotorMissionPointList(null));
        Run("menu Road SearchChildrenSpline");
        Assert.Equal("Road0 Road1", Names(Get<CurvySplineSelector>("Road").childrenSpline));
        var custom = Get<CurvySplineCustom>("Road0");
        custom.paintedPosition = new Vector3(-100, 0, 57);
        // Painted at (-100, 0, 57), the nearest control point is CP1, 3 m away.
        custom.CheckNearestPoint();
        Assert.Equal(("CP1", 3f), (custom.nearstPoint.name, custom.minDistance));
    }
}

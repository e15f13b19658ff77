using UnityEngine;
using Xunit;

public class MissionTests : GameTest
{
    static GameDataEditor.GDEUserDataData User => Main.Sington().GetUserData();
    static CarParkGameRule Rule => Get<CarParkGameRule>("GameRule");
    static Transform Bike => Rule.userCar.transform;
    static Passager Rider => Rule.userCarDriverAnimator.currentPassager;
    static T Find<T>() where T : Object => Object.FindObjectOfType<T>();
    static bool Shown(string name) => GameObject.Find(name) != null;
    static string Goods => Get<UnityEngine.UI.Text>("Goods").text;

    static CarParkGameRule Ride(int level = 1)
    {
        User.nowlevel = level;
        Load("ingame");
        Run("wait 1");
        return Rule;
    }

    /// <summary>Puts the motorcycle at a place heading along +z at a speed, as the player would ride there.</summary>
    static void Place(Vector3 at, float speed = 0)
    {
        Bike.position = at;
        Bike.forward = Vector3.forward * (speed < 0 ? -1 : 1);
        Rule.userCar.GetRigid.velocity = Vector3.forward * speed;
    }

    static void PickUp() { Place(Find<ParkingGetOnArea>().transform.position); Run("wait 8"); }
    static void DropOff() { Place(Find<ParkingGetOffArea>().transform.position); Run("wait 7"); }

    [Fact]
    public void ParkingFillsTheBarOnlyWhileStillInTheCentre()
    {
        CarParkGameRule rule = Ride();
        var parent = new GameObject("BusStop");
        ParkArea bus = Object.Instantiate(LevelMap.GetInstance().motorGetOffAreaPrefab).GetComponent<ParkArea>();
        bus.busParkingArea = true;
        bus.transform.SetParent(parent.transform);
        bus.gameObject.SetActive(true);
        Place(bus.transform.position);
        Run("wait 2.1");
        Assert.Equal("Camera2", rule.followCamera.cameraName);
        Assert.False(rule.userCar.canControl || parent.activeSelf);

        ParkArea area = Find<ParkingGetOnArea>().GetComponent<ParkArea>();
        Place(area.transform.position);
        Run("wait 1");
        Assert.Equal(0.5f, Get<ParkInfo>("ParkInfo(Clone)").bar.fillAmount, 1);
        foreach (Vector3 off in new[] { new Vector3(1.8f, 0, 0), new Vector3(0, 0, 1.9f), new Vector3(0, 0, 20) })
        {
            Place(area.transform.position + off);
            Run("wait 0.2");
            Assert.Equal(0, area.progress);
        }
        Assert.False(Shown("ParkInfo(Clone)"));
        Place(area.transform.position, 0.5f);
        Run("wait 0.2");
        Assert.Equal(0, area.progress);
        Place(area.transform.position);
        Run("wait 1.9");
        Assert.False(area.succeed);
        Run("wait 0.2");
        Assert.True(area.succeed);
        Assert.Contains("whistling", MasterAudio.Played);
        Run("wait 1");
        Assert.True(area.GetComponent<ParkingGetOnArea>().currentPasssager.isGettingOn);
        Assert.Empty(Engine.Errors);
    }
}

using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from the engine's fresh start, with the host started at Cover.</summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Engine.Reset();
        SDKManager.ResetState();
        MasterAudio.Played.Clear();
        Program.Start();
    }

    protected static string Run(params string[] commands) => string.Concat(commands.Select(Program.Run));

    protected static void Load(string scene)
    {
        Application.LoadLevel(scene);
        Program.Wait(0.1f);
    }

    protected static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
    protected static string Text(string name) => Get<Text>(name).text;
    protected static bool Shown(string name) => GameObject.Find(name) != null;

    protected static GameDataEditor.GDEUserDataData User => Main.Sington().GetUserData();
    protected static CarParkGameRule Rule => Get<CarParkGameRule>("GameRule");
    protected static Transform Bike => Rule.userCar.transform;

    /// <summary>The game scene at the given level, once the rider has control.</summary>
    protected static CarParkGameRule Ride(int level = 1)
    {
        User.nowlevel = level;
        Load("ingame");
        Run("wait 1");
        return Rule;
    }
}

using System.Linq;
using UnityEngine;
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
}

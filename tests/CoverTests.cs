/*
 * Drives the Cover scene through Program.Run commands and checks what it lists, which sound and
 * music states survive a reload, how the Settings panel opens and closes, and where Play leads
 * before and after a control type is chosen.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CoverTests : GameTest
{
    [Fact]
    public void StartShowsCoverWithTheCoinsOfTheData()
    {
        // The expected listing reads 1000 coins from fresh data and pairs each control with the
        // tap command it answers to.
        Assert.Equal("scene Cover\nCoinsText: 1000\nSetting: tap Cover OnSetting\nHelp: tap Cover OnHelp\nPlay: tap Cover OnPlayer\n"
            + "Music: tap Cover OnMusic false\nSound: tap Cover OnSound false\nCoinsAdd: tap Coins OnShop\n", Run("show"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void SoundAndMusicOffAreKept()
    {
        Run("tap Cover OnSound false", "tap Cover OnMusic false");
        // Reloading Cover shows both off states come back from saved data rather than from the
        // toggle objects.
        Load("Cover");
        Assert.False(Get<Toggle>("Sound").isOn);
        Assert.False(Get<Toggle>("Music").isOn);
        Run("tap Cover OnSound true");
        Load("Cover");
        Assert.True(Get<Toggle>("Sound").isOn);
    }

    [Fact]
    public void SettingOpensAndCloses()
    {
        Run("tap Cover OnSetting", "wait 0.5");
        Assert.True(Get<UITween>("Settings").isShow);
        Assert.Equal(Vector3.one, GameObject.Find("Settings").transform.localScale);
        Run("tap Cover OnSetting", "wait 0.5");
        Assert.False(Get<UITween>("Settings").isShow);
        // OnCloseSetting must leave the panel closed so that the next OnSetting opens it again
        // instead of shutting it.
        Run("tap Cover OnSetting", "wait 0.5", "tap Cover OnCloseSetting", "wait 0.5", "tap Cover OnSetting", "wait 0.5");
        Assert.True(Get<UITween>("Settings").isShow);
    }

    [Fact]
    public void PlayGoesToHelpUntilAControlTypeIsChosen()
    {
        Run("tap Cover OnPlayer", "wait 2");
        Assert.Equal("Help", Application.loadedLevelName);
        Run("tap CtrlChoose OnChoose 1");
        Load("Cover");
        Run("tap Cover OnPlayer");
        Assert.Equal("Loading", Application.loadedLevelName);
        Run("wait 1.5");
        Assert.Equal("Garage", Application.loadedLevelName);
        Assert.Null(Object.FindObjectOfType<Loading>());
    }
}

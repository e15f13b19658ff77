/*
 * Checks the menu scenes and shared dialogs: the Help intro and control choice, the coin counter
 * and its shop button, store coin packs, the back-key exit dialog, and the InfoWindowsCtrl dialog
 * that calls back the object that opened it.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    static string CoinsText => Get<Text>("CoinsText").text;

    [Fact]
    public void HelpPlaysItsIntroSavesTheChoiceAndGoesBack()
    {
        Load("Help");
        // Help opens mid-tween, only partly scaled, and is full size by the choice 0.5 s later.
        float scale = GameObject.Find("Help").transform.localScale.x;
        Assert.InRange(scale, 0.01f, 0.99f);
        Run("wait 0.5", "tap CtrlChoose OnChoose 1");
        Assert.Equal(Vector3.one, GameObject.Find("Help").transform.localScale);
        Assert.Equal(1, CtrlChoose.GetButtonType(-1));
        Run("tap HelpCtrl OnBack", "wait 1.5");
        Assert.Equal("Cover", Application.loadedLevelName);
        Assert.Equal("Help", ChangeScene.lastSceneName);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void CoinsFollowTheMoneyAndOpenTheShopWithoutTheirAddButton()
    {
        Main.Sington().GetUserData().money = 250;
        Load("Garage");
        Run("wait 0.5");
        Assert.Equal("250", CoinsText);
        Assert.True(Get<Button>("CoinsAdd").enabled);
        Run("tap Coins OnShop", "wait 2");
        Assert.Equal("Shop", Application.loadedLevelName);
        Assert.Equal("Garage", ChangeScene.lastSceneName);
        // In Shop the add button is disabled and the background swaps to its no-add sprite, while
        // the count stays 250.
        Assert.False(Get<Button>("CoinsAdd").enabled);
        Assert.Equal("CoinsBgNoAdd", Get<Image>("CoinsBg").sprite.name);
        Assert.Equal("250", CoinsText);
        Assert.Equal(1, SDKManager.InterstitialsShown); // LoadAD: the scene left is in its list
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void ShopPacksAreOnlyPaidByTheStoreAndOneRemovesAds()
    {
        Load("Shop");
        Assert.Contains("cash1Coins: 2000\ncash1Price: $0.99\ncash2Coins: 10000\ncash2Price: $2.99\n", Run("show"));
        Run("tap cash1 ClickBuy", "wait 1");
        Assert.Equal("cash1", SDKManager.PendingKey);
        // BuySucceeded answers no tap; coins stay at 1000 until CompletePurchase, and with cash2
        // as well the balance becomes 1000 + 2000 + 10000 = 13000.
        Assert.StartsWith("no such button", Run("tap cash1 BuySucceeded"));
        Assert.Equal("1000", CoinsText);
        Assert.True(SDKManager.CompletePurchase());
        Run("key Escape", "tap ExitGame No", "tap cash2 ClickBuy");
        Assert.True(SDKManager.CompletePurchase());
        Load("Cover");
        Run("key Escape", "wait 0.5");
        Assert.Equal("13000", CoinsText);
        Assert.NotNull(GameObject.Find("ExitGame"));
        Assert.Equal(1, SDKManager.InterstitialsShown);
    }

    [Fact]
    public void BackKeyOpensOneExitDialogInMenusOnly()
    {
        Load("ingame");
        Run("key Escape");
        SDKManager.InterstitialsShown = 0; // the game scene asks for its own at its start
        Loading.LoadScene("Cover", "Loading", false);
        // However often the back key is pressed, during loading or after, only one exit dialog
        // opens in Cover; in ingame it opens none.
        Run("wait 0.1", "key Escape", "wait 1", "key Escape", "key Escape");
        Assert.Equal("Cover", Application.loadedLevelName);
        Assert.Single(Object.FindObjectsOfType<ExitGame>());
        Assert.Equal(1, SDKManager.InterstitialsShown);
        Run("tap ExitGame No", "key Escape", "tap ExitGame OnMoreGames", "key Escape");
        Assert.Single(Engine.OpenedURLs);
        Assert.Equal(3, SDKManager.InterstitialsShown);
        // Only the Yes answer asks to quit; More Games just opens one link.
        Assert.False(Engine.QuitRequested);
        Run("tap ExitGame Yes");
        Assert.True(Engine.QuitRequested);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void DialogKeepsOneAndAnswersTheAskingObject()
    {
        GameObject cover = GameObject.Find("Cover");
        InfoWindowsCtrl.AddInfo(cover, "Settings?", "OnSetting");
        // The second AddInfo replaces the first, leaving one window under FWindow, and the tip
        // shows only its OK button.
        InfoWindowsCtrl.AddInfo(cover, "A tip", "", true);
        Run("wait 0.1");
        InfoWindowsCtrl tip = Assert.Single(Object.FindObjectsOfType<InfoWindowsCtrl>());
        Assert.Equal(("FWindow", "A tip"), (tip.transform.parent.name, tip.info.text));
        Assert.Equal("100", Scales(tip));
        Run("tap Dialog(Clone) OnNo"); // the tip's OK
        InfoWindowsCtrl.AddInfo(cover, "Settings?", "OnSetting");
        // A question shows yes and no but hides OK, and yes calls OnSetting on the asking object.
        Assert.Equal("011", Scales(Get<InfoWindowsCtrl>("Dialog(Clone)")));
        Run("tap Dialog(Clone) OnYes", "wait 0.5");
        Assert.True(Get<UITween>("Settings").isShow);
        InfoWindowsCtrl.AddInfo(cover, "Close?", "OnSetting", false, "OnCloseSetting");
        // Settings ends up closed after ClearInfo, so the dialog's no-answer OnCloseSetting ran;
        // the second ClearInfo, with no dialog left, must log no error.
        InfoWindowsCtrl.ClearInfo();
        Run("wait 0.5");
        InfoWindowsCtrl.ClearInfo();
        Assert.False(Get<UITween>("Settings").isShow);
        Assert.Empty(Object.FindObjectsOfType<InfoWindowsCtrl>());
        Assert.Empty(Engine.Errors);
    }

    /// <summary>
    /// Each x scale prints as 1 or 0, joined in ok, yes, no order.
    /// </summary>
    static string Scales(InfoWindowsCtrl d) => string.Concat(new[] { d.ok, d.yes, d.no }.Select(b => b.transform.localScale.x));
}

/*
 * Checks the Garage scene on fresh data: browsing, buying and upgrading motorcycles with coins,
 * store purchases and reward ads that only take effect once SDKManager completes them, the paint,
 * wheel and board tabs, the daily bonus and the turntable camera. The constructor loads Garage
 * after GameTest's base constructor has reset everything, so each test begins at the first
 * motorcycle with 1000 coins. Money reads and writes the saved balance directly, so a test can set
 * any amount.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GarageTests : GameTest
{
    const string NoCash = "Not enough cash!\nDo you want to buy some?";

    public GarageTests() => Load("Garage");

    static Garage G => Get<Garage>("Garage");
    static GameDataEditor.GDECarData Car => G.GetNowCar();
    /// <summary>
    /// A panel counts as in view by its UITween's isShow flag, not by whether its object exists as
    /// Shown checks.
    /// </summary>
    static bool InView(string name) => Get<UITween>(name).isShow;
    static void Yes() => Run("tap Dialog(Clone) OnYes");
    /// <summary>
    /// The price is checked on the dialog's yes, so a short balance shows NoCash there instead of
    /// charging.
    /// </summary>
    static void Upgrade() => Run("tap Garage OnClickUpdate", "tap Dialog(Clone) OnYes");
    static int Money { get => Main.Sington().GetUserData().money; set => Main.Sington().GetUserData().money = value; }
    static string Keys(ItemListCtrl list) => string.Join(" ", list.itemList.Select(i => i.data.Key));
    static bool Selected(ItemBuyButton item) => item.selectedFrame[0].enabled;

    [Fact]
    public void BrowsingShowsEachMotorcycleAndStopsAtTheEnds()
    {
        Assert.Equal("Scooter 0 $0.99 300 $0.99", string.Join(" ",
            new[] { "MotorName", "CarPrice", "BuyItNowPrice", "UpgradePrice", "FullUpgradePrice" }.Select(Text)));
        // The first motorcycle is owned, so its lock is hidden and the left arrow is disabled and
        // greyed with disableColor.
        Assert.False(InView("CarLock") || G.leftButton.enabled);
        Assert.Equal(G.disableColor, G.leftImage.color);
        // BuyCar on an owned motorcycle must open no dialog; the right arrow then moves to the
        // locked Cruiser with both arrows live.
        Run("tap Garage BuyCar", "tap Garage OnRight");
        Assert.Null(GameObject.Find("Dialog(Clone)"));
        Assert.Equal("Cruiser 2000", Text("MotorName") + " " + Text("CarPrice"));
        Assert.True(InView("CarLock") && G.leftButton.enabled && G.rightButton.enabled);
        Assert.True(G.carShows[1].activeSelf && !G.carShows[0].activeSelf);
        // Bars are fractions, checked to three places; the dot's x is 90 times the same fraction,
        // 90 × 50/70 ≈ 64.29, checked to two places.
        Assert.Equal(50f / 70, G.speedLevel.value, 3);
        Assert.Equal(55f / 60, G.handlMaxLevelFillImage.fillAmount, 3);
        Assert.Equal(90 * 50f / 70, G.speedLevelDot.rectTransform.localPosition.x, 2);
        Run("tap Garage OnRight", "tap Garage OnRight");
        Assert.Equal("Racer", Text("MotorName"));
        Assert.False(G.rightButton.enabled);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void BuyingWithCoinsUnlocksOrOffersTheShop()
    {
        // 2500 − 2000 for Cruiser leaves 500, too little for the next motorcycle, so its confirm
        // ends in NoCash, and yes on that dialog leads to Shop.
        Money = 2500;
        Run("tap Garage OnRight", "tap Garage BuyCar");
        Assert.Equal("Do you wanna buy this MotorCycle?", Text("Info"));
        Yes();
        Assert.Equal(500, Money);
        Assert.True(Car.isunlcok);
        Assert.False(InView("CarLock"));
        Run("tap Garage OnRight", "tap Garage BuyCar");
        Yes();
        Assert.Equal(NoCash, Text("Info"));
        Run("tap Dialog(Clone) OnYes", "wait 2");
        Assert.Equal("Shop", Application.loadedLevelName);
    }

    [Fact]
    public void UpgradingWithCoinsGoesToLevelFive()
    {
        // From 1000 coins three upgrades at 300 leave 100 and reach level 4, so the fourth fails;
        // one more at 300 reaches level 5, where the upgrade panel and dot are hidden and the
        // button no longer answers taps.
        for (int i = 0; i < 4; i++) Upgrade();
        Assert.Equal(NoCash, Text("Info"));
        Assert.Equal((100, 4), (Money, Car.nowLevel));
        Money = 300;
        Upgrade();
        Assert.Equal((0, 5), (Money, Car.nowLevel));
        Assert.False(InView("Upgrade") || G.speedLevelDot.enabled);
        Money = 300;
        Assert.Equal("no such button is shown: Garage OnClickUpdate\n", Run("wait 0.5", "tap Garage OnClickUpdate"));
        Assert.Equal((300, 5), (Money, Car.nowLevel));
    }

    [Fact]
    public void StorePurchasesChangeNothingUntilPaid()
    {
        // With this flag set, finishing the full upgrade also closes interstitials; until
        // CompletePurchase runs, only the pending key changes.
        G.removeAdWithFullUpgrade = true;
        Run("tap Garage OnFullUpdate", "wait 1");
        Assert.Equal("car1_full", SDKManager.PendingKey);
        Assert.True(InView("Upgrade"));
        Assert.True(SDKManager.CompletePurchase());
        Assert.False(InView("Upgrade"));
        Assert.True(SDKManager.InterstitialsClosed);

        // With this flag, paying for car2 also unlocks every paint and wheel item.
        G.unlockAllEquipmentWithPurchaseMoto = true;
        Run("tap Garage OnRight", "tap BuyItNow OnPurchaseMoto", "wait 1");
        Assert.Equal("car2_buy", SDKManager.PendingKey);
        Assert.True(InView("CarLock"));
        Assert.True(SDKManager.CompletePurchase());
        Assert.False(InView("CarLock"));
        Assert.All(G.paints.itemList.Concat(G.wheels.itemList), i => Assert.False(i.carlock.gameObject.activeSelf));
    }

    [Fact]
    public void PaintsAndWheelsAreChosenOrUnlockedByAnAd()
    {
        var paints = G.paints.itemList;
        Assert.Equal("200", paints[1].needmoney.text);
        // The listing numbers clones that share a name, so #2 is the second paint row.
        Assert.Contains("PaintsItem(Clone): tap PaintsItem(Clone)#2 OnClick", Run("show")); // the second row's line
        Run("tap PaintsItem(Clone)#2 OnClick");
        // With no reward ad ready, tapping a locked paint only opens the no-ad dialog and leaves
        // no ad request to complete.
        Assert.Equal(InfoWindowsCtrl.notAdCheckInternet, Text("Info"));
        Assert.False(SDKManager.CompleteRewardAd()); // no ad was asked for
        Run("tap Dialog(Clone) OnYes");
        SDKManager.RewardAdReady = true;
        Run("tap PaintsItem(Clone)#2 OnClick");
        // The paint changes only when the reward ad completes, after which it is selected and
        // unlocked; tapping the first paint selects it again without an ad.
        Assert.Equal("paint1", Car.nowpaint.Key);
        Assert.True(SDKManager.CompleteRewardAd());
        Assert.Equal("paint2", Car.nowpaint.Key);
        Assert.True(Selected(paints[1]) && !Selected(paints[0]) && !paints[1].carlock.gameObject.activeSelf);
        Run("tap PaintsItem(Clone)#1 OnClick");
        Assert.Equal("paint1", Car.nowpaint.Key);
        Assert.True(Selected(paints[0]) && !Selected(paints[1]));

        Run("tap Garage OnRight");
        var wheels = G.wheels.itemList;
        Assert.Equal("paint1 paint2 paint3 wheel1 wheel3", Keys(G.paints) + " " + Keys(G.wheels));
        Assert.InRange(G.paints.list[2].GetComponent<RectTransform>().anchoredPosition.x + 50, 0, G.paints.plane.sizeDelta.x); // a 100 wide row
        // RewardAdReady stays set from above, so the second wheel goes through its ad at once.
        Run("tap Garage WheelClick", "tap WheelsItem(Clone)#2 OnClick");
        Assert.True(SDKManager.CompleteRewardAd());
        Assert.True(Car.nowwheel.Key == "wheel3" && Selected(wheels[1]));
        Run("tap WheelsItem(Clone)#1 OnClick");
        Assert.Equal("wheel1", Car.nowwheel.Key);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TabsSwitchBannersAndBoardsChangeTheBoard()
    {
        Run("tap PaintsItem(Clone)#2 OnClick");
        Run("tap Garage WheelClick");
        // Switching to the wheel tab removes the no-ad dialog that the locked paint opened.
        Assert.Null(GameObject.Find("Dialog(Clone)"));
        Assert.True(InView("Wheels") && !InView("Paints"));
        Run("tap Garage BoardClick");
        Assert.True(InView("Boards") && !InView("Wheels"));
        Assert.Equal(Color.white, Get<Image>("BoardButton").color);
        Assert.Equal(new Color(0.5f, 0.5f, 0.5f, 1), Get<Image>("WheelButton").color);
        Run("tap BoardsItem OnClick");
        Assert.Equal("WheelUpdate", MasterAudio.Played.Last());
        // An empty result means every tapped button was shown; mid-shake the buy button is off its
        // normal scale, and a second later the coin button is back to one.
        Assert.Equal("", Run("tap Garage OnRight", "wait 0.5", "tap Garage ShakeBoatUnlockButtons", "wait 0.2"));
        Assert.NotEqual(Vector3.one, Get<Button>("BuyItNow").transform.localScale);
        Run("wait 1");
        Assert.Equal(Vector3.one, Get<Button>("CoinUnlock").transform.localScale);
    }

    [Fact]
    public void PlaySavesTheMotorcycleAndBackGoesToCover()
    {
        Money = 2000;
        // Play is not offered for the locked Cruiser; once it is bought, Play saves the choice, as
        // the reload showing Cruiser proves.
        Assert.StartsWith("no such button", Run("tap Garage OnRight", "tap Garage Play"));
        Run("tap Garage BuyCar", "tap Dialog(Clone) OnYes", "wait 0.5", "tap Garage Play", "wait 2");
        Assert.Equal("LevelSelect", Application.loadedLevelName);
        Load("Garage");
        Assert.Equal("Cruiser", Text("MotorName"));
        Run("tap Garage OnBack", "wait 2");
        Assert.Equal("Cover", Application.loadedLevelName);
    }

    [Fact]
    public void DailyBonusIsGivenOnceADay()
    {
        // The bonus adds 100, taking 1000 to 1100, and the Daily panel stays away after a reload.
        Run("tap Daily OnGet", "wait 0.5");
        Assert.Equal("1100", Text("CoinsText"));
        Assert.Null(GameObject.Find("Daily"));
        Load("Garage");
        Assert.Null(GameObject.Find("Daily"));
    }

    [Fact]
    public void TurntableTurnsAndCameraDistanceFollowsTheAngle()
    {
        Transform cam = GameObject.Find("GarageCamera").transform;
        // The camera starts near −12; after 4.4 s the turntable nears 90° and the camera closes in
        // to −8, and 4.5 s later it is back near −12.
        Assert.InRange(cam.position.z, -12, -11.9f);
        Run("wait 4.4");
        Assert.InRange(GameObject.Find("Turntable").transform.eulerAngles.y, 88, 91);
        Assert.Equal(-8, cam.position.z, 0.1); // the turned box's world box is a little wider
        Run("wait 4.5");
        Assert.Equal(-12, cam.position.z, 1);
    }
}

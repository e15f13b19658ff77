// The menu scenes: Help (its intro tween and the control-type choice) and Shop (the coin packs).
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static void Help()
    {
        Transform canvas = Canvas();
        Panel("Help", canvas, "Help");
        Add<HelpCtrl>("HelpCtrl", canvas);
        Transform choose = Add<CtrlChoose>("CtrlChoose", canvas).transform;
        Add<Button>("Choose0", choose);
        Add<Button>("Choose1", choose);
    }

    static void Shop()
    {
        Transform canvas = Canvas();
        CoinsDisplay(canvas);
        Add<LoadAD>("LoadAD", canvas).loadAdSceneNames = new[] { "Garage" };
        Pack(canvas, "cash1", 2000, 0.99f, false);
        Pack(canvas, "cash2", 10000, 2.99f, true);
    }

    static void Pack(Transform parent, string key, int coins, float price, bool removeAd)
    {
        BuyCashButton b = Add<Button>(key, parent).gameObject.AddComponent<BuyCashButton>();
        b.key = key;
        b.AddCoin = coins;
        b.price = price;
        b.removeAd = removeAd;
        b.coinText = Label(key + "Coins", b.transform);
        b.priceText = Label(key + "Price", b.transform);
        b.FillInfo(); // the editor's context menu fills the texts
    }
}

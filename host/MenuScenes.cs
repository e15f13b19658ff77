// The menu scenes: Help (its intro tween and the control-type choice) and Shop (the coin packs).
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// The Help scene has the intro tween panel and a Back button answered by HelpCtrl. Its two
    /// Choose buttons pass 0 or 1 to CtrlChoose.OnChoose.
    /// </summary>
    static void Help()
    {
        Transform canvas = Canvas();
        Panel("Help", canvas, "Help");
        Press("Back", canvas, Add<HelpCtrl>("HelpCtrl", canvas).OnBack);
        CtrlChoose choose = Add<CtrlChoose>("CtrlChoose", canvas);
        for (int i = 0; i < 2; i++) UnityEventTools.AddIntPersistentListener(Add<Button>("Choose" + i, choose.transform).onClick, choose.OnChoose, i);
    }

    static void Shop()
    {
        Transform canvas = Canvas();
        CoinsDisplay(canvas);
        // LoadAD is given one scene name, "Garage".
        Add<LoadAD>("LoadAD", canvas).loadAdSceneNames = new[] { "Garage" };
        // There are two coin packs: 2000 coins for 0.99 that keep ads, and 10000 coins for 2.99
        // that remove them.
        Pack(canvas, "cash1", 2000, 0.99f, false);
        Pack(canvas, "cash2", 10000, 2.99f, true);
    }

    /// <summary>
    /// Builds a coin pack button whose click calls ClickBuy. It stores the pack's key, coins, price
    /// and ad flag, and makes labels for the coins and the price.
    /// </summary>
    static void Pack(Transform parent, string key, int coins, float price, bool removeAd)
    {
        Button button = Add<Button>(key, parent);
        BuyCashButton b = button.gameObject.AddComponent<BuyCashButton>();
        UnityEventTools.AddPersistentListener(button.onClick, b.ClickBuy);
        b.key = key;
        b.AddCoin = coins;
        b.price = price;
        b.removeAd = removeAd;
        b.coinText = Label(key + "Coins", b.transform);
        b.priceText = Label(key + "Price", b.transform);
        b.FillInfo(); // the editor's context menu fills the texts
    }
}

// Stand-in for the publisher's SDK (outside code: ads, in-app billing, more games, rate me): nothing is shown or paid, calls are recorded.
using System;
using System.Collections.Generic;
using UnityEngine;

// A game object that buys items or watches rewarded ads; the SDK calls it back.
public class SDKComponent : MonoBehaviour
{
    public virtual void BuySucceeded() { }
    public virtual void OnRewardAdCompleted() { }
}

public class SDKManager
{
    public enum InterstitialAdsType { InterstitialAd }

    static readonly SDKManager instance = new SDKManager();
    const string NoAdsKey = "SDK_NoInterstitialAds";

    // In-memory state (tests may reset it); lasting state is in PlayerPrefs.
    public static int InterstitialsShown;
    public static SDKComponent PendingBuyer;
    public static string PendingKey;
    public static SDKComponent Watcher;
    // Test-only: no rewarded ad is ready unless a test says so.
    public static bool RewardAdReady;

    public static SDKManager Instance() => instance;

    public static bool InterstitialsClosed => PlayerPrefs.GetInt(NoAdsKey, 0) == 1;

    public void ShowInterstitialAds(InterstitialAdsType type = InterstitialAdsType.InterstitialAd)
    {
        if (InterstitialsClosed) return;
        InterstitialsShown++;
        Debug.Log("SDK: interstitial ad (" + type + ")");
    }

    public void CloseAdMobeInterstitialAllTheTime()
    {
        PlayerPrefs.SetInt(NoAdsKey, 1);
        PlayerPrefs.Save();
        Debug.Log("SDK: interstitial ads closed for good");
    }

    // Starts a purchase; the store stand-in never pays it (see CompletePurchase).
    public void BillItem(SDKComponent buyer, string key)
    {
        PendingBuyer = buyer;
        PendingKey = key;
        Debug.Log("SDK: purchase of " + key + " started");
    }

    public bool IsRewardAdReady() => RewardAdReady;

    public void WatchRewardAd(SDKComponent watcher)
    {
        Watcher = watcher;
        Debug.Log("SDK: rewarded ad requested");
    }

    // Test-only: the store pays the pending purchase; false when none is pending or its buyer is gone.
    public static bool CompletePurchase()
    {
        SDKComponent b = PendingBuyer;
        PendingBuyer = null;
        PendingKey = null;
        if (b == null) return false;
        b.BuySucceeded();
        return true;
    }

    // Test-only: the rewarded ad being watched finishes; false when none is.
    public static bool CompleteRewardAd()
    {
        SDKComponent w = Watcher;
        Watcher = null;
        if (w == null) return false;
        w.OnRewardAdCompleted();
        return true;
    }

    // Test-only: forgets the rate-me list (Engine.Reset puts the other fields back).
    public static void ResetState() => RatemeLevelHandler.Levels.Clear();
}

public class MoreGameButton : MonoBehaviour
{
    public const string PublisherPage = "https://example.com/publisher";

    public static void OpenMoreGames(bool publisherPageFlag, string placement)
    {
        Debug.Log("SDK: more games from " + placement);
        Application.OpenURL(publisherPageFlag ? PublisherPage : PublisherPage + "/games");
    }
}

// The rate-me prompt after a level: nothing is shown here.
public class RatemeLevelHandler
{
    static readonly RatemeLevelHandler instance = new RatemeLevelHandler();
    public static List<string> Levels = new List<string>();

    public static RatemeLevelHandler GetInstance() => instance;

    public void CompleteLevel(string level, Action onDone)
    {
        Levels.Add(level);
        Debug.Log("SDK: rate-me after level " + level);
        onDone?.Invoke();
    }
}

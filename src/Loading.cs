using UnityEngine;

/// <summary>
/// Goes to a scene through the loading scene. The kept "Loading" object waits a second (unscaled)
/// in the loading scene, loads the target and stays until the target scene is up.
/// </summary>
public class Loading : MonoBehaviour
{
    public string sceneName;
    public float waitTime = 1;
    float timer;
    bool loaded;

    public static void LoadScene(string scene, string loadingScene = "Loading", bool showAd = true)
    {
        GameObject go = new GameObject("Loading");
        DontDestroyOnLoad(go);
        go.AddComponent<Loading>().sceneName = scene;
        if (showAd)
        {
            ShowInterstitialAds();
        }
        Application.LoadLevel(loadingScene);
    }

    public static void ShowInterstitialAds()
    {
        SDKManager.Instance().ShowInterstitialAds();
    }

    void Update()
    {
        if (loaded)
        {
            // In the game scene CarParkGameRule destroys this object; elsewhere it removes itself.
            if (Application.loadedLevelName == sceneName)
            {
                Destroy(gameObject);
            }
            return;
        }
        timer += Time.unscaledDeltaTime;
        if (timer >= waitTime)
        {
            loaded = true;
            Application.LoadLevel(sceneName);
        }
    }
}

using UnityEngine;

/// <summary>
/// Fades the screen out, loads a scene behind the dark and fades back in; remembers the scene left.
/// </summary>
public class ChangeScene : MonoBehaviour
{
    public static string lastSceneName;
    public string sceneName;

    public static void StartChange(string sceneName, float time)
    {
        lastSceneName = Application.loadedLevelName;
        ChangeScene change = new GameObject("ChangeScene").AddComponent<ChangeScene>();
        change.sceneName = sceneName;
        FadeEffect.DoFade(time / 2, change.gameObject, "LoadScene", 0);
    }

    void LoadScene()
    {
        Application.LoadLevel(sceneName);
    }
}

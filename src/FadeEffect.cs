using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Screen fade on unscaled time: darkens over time, sends method to target, stays dark for delay,
/// then clears over time. Runs on a kept object named "FadeEffect", made on first use.
/// </summary>
public class FadeEffect : MonoBehaviour
{
    static FadeEffect instance;
    Image image;
    float timer;
    float time;
    float delay;
    GameObject target;
    string method;
    bool sent;

    public static void DoFade(float time, GameObject target, string method, float delay)
    {
        if (instance == null)
        {
            GameObject go = new GameObject("FadeEffect");
            DontDestroyOnLoad(go);
            instance = go.AddComponent<FadeEffect>();
            instance.image = go.AddComponent<Image>();
            instance.image.color = new Color(0, 0, 0, 0);
        }
        instance.time = Mathf.Max(time, 0.01f);
        instance.delay = delay;
        instance.target = target;
        instance.method = method;
        instance.sent = false;
        // A new fade goes on from the darkness the screen already has.
        instance.timer = instance.image.color.a * instance.time;
        instance.enabled = true;
    }

    void Update()
    {
        timer += Time.unscaledDeltaTime;
        if (!sent && timer >= time)
        {
            sent = true;
            if (target != null && !string.IsNullOrEmpty(method))
            {
                target.SendMessage(method);
            }
        }
        float alpha = Mathf.Clamp01(timer < time ? timer / time : 1 - (timer - time - delay) / time);
        image.color = new Color(0, 0, 0, alpha);
        if (sent && alpha <= 0)
        {
            enabled = false;
        }
    }
}

using UnityEngine;

/// <summary>
/// Moves its object between a hide state and a show state (local position, scale) in 0.3 s
/// of unscaled time, so panels still move while the game is paused.
/// </summary>
public class UITween : MonoBehaviour
{
    public string tweenName;
    public Vector3 hidePosition;
    public Vector3 hideScale = Vector3.one;
    public Vector3 showPosition;
    public Vector3 showScale = Vector3.one;
    public bool isShow;

    // 0 is the hide state, 1 the show state.
    float value;

    void Awake()
    {
        value = isShow ? 1 : 0;
    }

    void Update()
    {
        if (value != (isShow ? 1 : 0))
        {
            value = Mathf.Clamp01(value + (isShow ? 1 : -1) * Time.unscaledDeltaTime / 0.3f);
            Apply();
        }
    }

    void Apply()
    {
        transform.localPosition = Vector3.Lerp(hidePosition, showPosition, value);
        transform.localScale = Vector3.Lerp(hideScale, showScale, value);
    }

    void Play(bool show)
    {
        isShow = show;
        // An inactive object gets no Update: it takes the end state at once.
        if (!gameObject.activeInHierarchy)
        {
            value = show ? 1 : 0;
            Apply();
        }
    }

    public void Show()
    {
        Play(true);
    }

    public void Hide()
    {
        Play(false);
    }

    public void SetHide()
    {
        isShow = false;
        value = 0;
        Apply();
    }

    public static void ShowTween(string name)
    {
        foreach (UITween t in FindObjectsOfType<UITween>(true))
        {
            if (t.tweenName == name) t.Show();
        }
    }

    public static void HideTween(string name)
    {
        foreach (UITween t in FindObjectsOfType<UITween>(true))
        {
            if (t.tweenName == name) t.Hide();
        }
    }

    public static void SetTweenHide(string name)
    {
        foreach (UITween t in FindObjectsOfType<UITween>(true))
        {
            if (t.tweenName == name) t.SetHide();
        }
    }
}

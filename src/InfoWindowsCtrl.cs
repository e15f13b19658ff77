/*
 * Shows one modal dialog at a time, loaded from the "Dialog" resource and parented under the
 * "FWindow" object, with either a single OK button or Yes and No buttons. AddInfo replaces any
 * open dialog and stores a target object and method names. OnYes and OnNo call those methods by
 * name on the target through SendMessage and then destroy the dialog. ClearInfo closes the current
 * dialog as if No were pressed.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class InfoWindowsCtrl : MonoBehaviour
{
    public const string notAdCheckInternet = "No Ad Available PLEASE CHECK YOUR INTERNET CONNECTION.";

    private static InfoWindowsCtrl sington;

    public Text       info;
    public Transform  body;
    public GameObject messTarget;
    public string     messFunction;
    public string     noFunction;
    public GameObject ok;
    public GameObject yes;
    public GameObject no;

    [Header("Animation")]
    public bool showWithTween = false;
    public float tweenDuration = 0.5f;
    public Ease tweenEaseType = Ease.OutBack;
    public Vector3 tweenTargetScale = Vector3.one;
    public Vector3 tweenInitScale = Vector3.one * 0.5f;

    public void OnYes()
    {
        // SendMessage calls the named method on every component of the target object that has it.
        messTarget.SendMessage(messFunction);

        Destroy(gameObject);
    }

    public void OnNo()
    {
        // An empty noFunction means No only closes the dialog without calling back.
        if (noFunction != string.Empty)
        {
            messTarget.SendMessage(noFunction);
        }
        Destroy(gameObject);
    }

    public static void ClearInfo()
    {
        if (sington != null)
        {
            // Closing through OnNo means the target's no-callback still runs when the dialog is
            // cleared this way.
            sington.OnNo();

        }
    }

    public static void AddInfo(GameObject target, string info, string yesFunction = "", bool isTip = false,string nofunction="")
    {
        if (sington != null)
        {
            // An older dialog is destroyed directly, so neither of its callbacks runs.
            Destroy(sington.gameObject);
        }

        sington = ((GameObject)Instantiate(Resources.Load("Dialog"))).GetComponent<InfoWindowsCtrl>();

        sington.transform.SetParent(GameObject.Find("FWindow").transform);
        if (!sington.showWithTween)
        {
            sington.transform.localScale = Vector3.one;
        }
        else
        {
            sington.transform.localScale = sington.tweenInitScale;
            // SetUpdate(true) runs the tween on unscaled time, so it still plays while
            // Time.timeScale is 0.
            sington.transform.DOScale(sington.tweenTargetScale, sington.tweenDuration).SetEase(sington.tweenEaseType).SetUpdate(true);
        }
        sington.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
        sington.info.text = info;
        sington.messTarget = target;
        sington.messFunction = yesFunction;
        sington.noFunction = nofunction;

        // Buttons are hidden by scaling to zero rather than deactivating them.
        if (isTip)
        {
            sington.ok.transform.localScale = Vector3.one;
            sington.yes.transform.localScale = Vector3.zero;
            sington.no.transform.localScale = Vector3.zero;
        }
        else
        {
            sington.ok.transform.localScale = Vector3.zero;
            sington.yes.transform.localScale = Vector3.one;
            sington.no.transform.localScale = Vector3.one;
        }
    }


}

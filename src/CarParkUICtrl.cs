/*
 * Runs the in-game HUD and result panels. Each frame it shows gameRule's remaining time as mm:ss
 * and passes the player car's speed to speedInfo. Game code calls the Open and Set methods to show
 * the pause, win, fail and info panels through named UITween entries. Each panel is activated
 * before its tween plays, and deactivating the pause panel waits so its hide tween can finish.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class CarParkUICtrl : MonoBehaviour
{
    public CarParkGameRule gameRule;//游戏规则脚本
    public SpeedInfo speedInfo;
    public Text gameTimeText;//剩余时间
    public Text goodText;
    public Text infoText;
    public bool isShowFail;

    public GameObject pause;//暂停界面
    public GameObject win;//胜利界面面板
    public GameObject fail;//失败界面面板
    public Text starBonue;
    public Text timeBonus;
    public Text totalBonus;
    public Text starInfo;
    public Text timeInfo;
    public float showMenuDuration = 1;
    public float hideMenuDuration = 1;

    public GameObject blackmask;

    public Button skipButton;
    public RectTransform controlButtonsRoot;

    public bool inShowingmenu;

    void Start()
    {
        // The black mask is destroyed half a second after the scene starts, so it only covers the
        // opening frames.
        GameObject.Destroy(blackmask,0.5f);
    }

    public void OpenPause()
    {
        pause.SetActive(true);
        UITween.ShowTween("Pause");
        DOVirtual.DelayedCall(showMenuDuration, ()=>{inShowingmenu = false;});
        // Kills a close still pending from ClosePause; without this, reopening within a second
        // would let the earlier delayed call deactivate the panel just shown.
        DOTween.Kill("ClosePause");
    }

    public void ClosePause()
    {
        UITween.HideTween("Pause");
        // Deactivation waits one second for the hide tween, and the id lets OpenPause cancel it.
        DOVirtual.DelayedCall(1f, () =>{pause.SetActive(false);}).SetId("ClosePause");
    }

    public void OpenFail()
    {
        // Guards against replaying the fail tween when this is called more than once.
        if (!isShowFail)
        {
            fail.SetActive(true);
            UITween.ShowTween("Fail");
            isShowFail = true;
        }
    }

    public void OpenWin()
    {
        win.SetActive(true);
        UITween.ShowTween("win");
    }

    public void SetWinInfo(int starB,int timeB,string starsinfoB,string timeinfoB)
    {
        starBonue.text = string.Empty+starB;
        timeBonus.text = string.Empty + timeB;
        // The total is the plain sum, e.g. a star bonus of 300 and a time bonus of 150 show 450.
        totalBonus.text = string.Empty + (starB + timeB);
        starInfo.text = starsinfoB;
        timeInfo.text = timeinfoB;

    }

    //刷新界面信息
    void Update()
    {
        //刷新游戏时间
        FreashTime();

        speedInfo.SetSpeed(gameRule.userCar.Speed);

    }
    public void ShowInfo(string info)
    {
        infoText.text = info;
        UITween.ShowTween("ShowInfo");
    }
    public void FreashGoodData(string info)
    {
        goodText.text = info;
    }

    void FreashTime()
    {
        int minit = (int)(gameRule.time / 60);
        // Seconds are the remainder truncated to an int, e.g. time 125.7 gives 2 minutes and 5
        // seconds, shown as 02:05.
        int sec = (int)(gameRule.time - 60 * minit);


        gameTimeText.text = minit.ToString("00") + ":" + sec.ToString("00");
    }


    public void SetSkipButtonState(bool showFlag)
    {
        if (showFlag)
        {
            if (skipButton != null)
            {
                skipButton.gameObject.SetActive(true);
            }
        }
        else
        {
            if (skipButton != null)
            {
                skipButton.gameObject.SetActive(false);
            }
        }
    }

    public void SetControlButtonsState(bool showFlag)
    {
        if (showFlag)
        {
            if (controlButtonsRoot != null)
            {
                controlButtonsRoot.localScale = Vector3.one;
            }
        }
        else
        {
            if (controlButtonsRoot != null)
            {
                // Zero scale hides the buttons but leaves the object active, unlike SetActive.
                controlButtonsRoot.localScale = Vector3.zero;
            }
        }
    }
}

/*
 * Runs the garage screen. It loads every Car entry from the game data, spawns one preview model
 * per car, and keeps nowCar as the shared index into cars, carShows and carsName. FreashPage
 * redraws everything for that index: arrows, preview, lock banner, paint and wheel lists, prices
 * and stat bars. Each action that changes the car or its data calls it afterwards. Coin purchases
 * go through a confirmation window that names private handlers here, while the full upgrade is
 * billed through SDKManager and applied by BuySucceeded.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using SmartLocalization;
using DG.Tweening;

public class Garage : SDKComponent
{
    public List<GameDataEditor.GDECarData> cars = new List<GameDataEditor.GDECarData>();
    public List<GameObject> carShows = new List<GameObject>();

    /// <summary>
    /// Index of the car on display; OnLeft and OnRight keep it between 0 and cars.Count - 1.
    /// </summary>
    public int nowCar;
    public Transform busSpace;

    public Transform ccamera;

    public List<string> carskeys = new List<string>();

    public Button rightButton;
    public Button leftButton;

    public Image rightImage;
    public Image leftImage;

    public Color disableColor;
    public Color enableColor;

    public Text carNeedMoney;
    public Text purcharMotorPrice;


    public ItemListCtrl paints;
    public ItemListCtrl wheels;
    public ItemListCtrl borads;


    public string itemTypeName = "MotorCycle";
    
    public Image speedLevelDot;
    public Slider speedLevel;
    public Slider speedMaxLevel;

    public Image speedLevelFillImage;
   	public Image speedMaxLevelFillImage;

    /// <summary>
    /// Local x of a level dot when its bar is full; the dot is placed at this times the fill
    /// fraction.
    /// </summary>
    public float dotFullPositionX = 90;
    /// <summary>
    /// A dot is hidden once its fill reaches 1 minus this, 0.9 by default, e.g. at a fill of 0.95.
    /// </summary>
    public float maxFullPercentOffset = 0.1f;

    /// <summary>
    /// Stat values that map to a full bar; speed and handling are divided by these.
    /// </summary>
    public float fullSpeedValue = 70;
    public float fullHandleValue = 60;

    public Image handLevelDot;
    public Slider handlLevel;
    public Slider handlMaxLevel;

    public Image handlLevelFillImage;
   	public Image handlMaxLevelFillImage;

    public Text upDateNeedMoney;

    public Text fullDateNeedMoney;
    
    public GameObject daily;

    
    /// <summary>
    /// This flag and the next are read by BuySucceeded after a full upgrade purchase.
    /// </summary>
    public bool removeAdWithFullUpgrade = false;

    public bool unlockAllEquipmentWithFullUpgrade = false;


    public bool removeAdWithPurchaseMoto = false;

    public bool unlockAllEquipmentWithPurchaseMoto = false;

    /// <summary>
    /// Starts true so that the first FreashPage plays the CarLock hide tween for an owned car;
    /// after that it stops the tween being replayed on every refresh.
    /// </summary>
    bool isnowPageLock = true;

    	
    /// <summary>
    /// Tracks which banner is open so that the info window is cleared only when switching between
    /// paint and wheel.
    /// </summary>
    public bool inPaintPanelShow = true;

    /// <summary>
    /// Indexed by nowCar, so it needs an entry for every car.
    /// </summary>
    public string[] carsName;

    public Text motorNameText;

    public Button motoCoinUnlock;
    public Button motoUnlockStoreItem;

    public float shakeUnlockScaleDuration = 0.5f;
    public float shakeUnlockScaleStrenght = 0.25f;

    void Start()
    {
        SDKManager.Instance().IsRewardAdReady();

        // The cars list is filled in key order, and the preview list below follows the same order,
        // so one index serves both.
        carskeys = Main.Sington().GetKeysBySchema("Car");
        for (int i = 0; i < carskeys.Count; i++)
        {
            GameDataEditor.GDECarData car;
            GameDataEditor.GDEDataManager.DataDictionary.TryGetCustom(carskeys[i],out car);
            cars.Add(car);
        }

        for (int i = 0; i < cars.Count; i++)
        {
            // Each preview is loaded from Resources under ShowBus by the car's toshow name.
            // Parenting with worldPositionStays false keeps the prefab's local layout inside
            // busSpace.
            GameObject obj = Instantiate(Resources.Load("ShowBus/" + cars[i].toshow)) as GameObject;
            obj.transform.SetParent(busSpace,false);
            carShows.Add(obj);
            // If no car matches the saved key, nowCar keeps its inspector value.
            if (cars[i].Key == Main.Sington().GetUserData().nowcar)
            {

                nowCar = i;
            }
        }

        // The lists are initialised before FreashPage, which fills them through CreatList.
        wheels.Init();
        paints.Init();



        FreashPage();
        PaintClick();
        // These notification names match the handler methods below, so keep the two in step.
        NotificationCenter.DefaultCenter.AddObserver
            (this, "ChangeColor");
        NotificationCenter.DefaultCenter.AddObserver
            (this, "ChangeWheel");
         NotificationCenter.DefaultCenter.AddObserver
            (this, "ChangeBoard");

        if (!DailyBonusCtrl.IsGot())
        {
            daily.SetActive(true);
        }
    }
    public override void BuySucceeded()
    {
        // Jumps straight to level 5, the cap at which FreashPage hides the upgrade button and the
        // stat bars reach their maximum. It applies to whichever car is showing when this runs.
        cars[nowCar].nowLevel = 5;

        if (removeAdWithFullUpgrade)
        {
            SDKManager.Instance().CloseAdMobeInterstitialAllTheTime();
        }
        
        if (unlockAllEquipmentWithFullUpgrade)
        {
            UnlockNowCarAllEquipment();
        }

        // show updated info
        FreashPage();

        MasterAudio.PlaySound("Buy", 1f, null , 0, null, false, false);
    }

    /// <summary>
    /// Unlocks every wheel and paint of the current car without redrawing, so callers refresh
    /// afterwards, as BuySucceeded does.
    /// </summary>
    public void UnlockNowCarAllEquipment()
    {
        for (int i = 0; i < cars[nowCar].wheel_list.Count; i++)
        {
            cars[nowCar].wheel_list[i].isunlcok = true;
        }

        for (int i = 0; i < cars[nowCar].paint_list.Count; i++)
        {
            cars[nowCar].paint_list[i].isunlcok = true;
        }
    }

    public void Play()
    {
        // Saves the chosen car's key, which Start reads back to reselect the car on the next
        // visit.
        Main.Sington().GetUserData().nowcar = GetNowCar().Key;

        ChangeScene.StartChange("LevelSelect", 2);

    }

    void ChangeColor(NotificationCenter.Notification note)
    {
        // The sender is the clicked ItemBuyButton, and its data is taken as paint data.
        // FreashPartyBusSurface is then posted so listeners redraw the preview.
        GetNowCar().nowpaint = (note.sender as ItemBuyButton).data as GameDataEditor.GDEPaintData;

        NotificationCenter.DefaultCenter.PostNotification(this, "FreashPartyBusSurface");

        MasterAudio.PlaySound("Paint", 1f, null , 0, null, false, false);
        paints.FreshSelect(GetNowCar().nowpaint.Key);
    }

    void ChangeWheel(NotificationCenter.Notification note)
    {
        GetNowCar().nowwheel = (note.sender as ItemBuyButton).data as GameDataEditor.GDEWheelData;
        NotificationCenter.DefaultCenter.PostNotification(this, "FreashPartyBusSurface");

        MasterAudio.PlaySound("WheelUpdate", 1f, null , 0, null, false, false);
        wheels.FreshSelect(GetNowCar().nowwheel.Key);
    }
     /// <summary>
     /// Unlike paint and wheel, no board choice is stored; only the redraw notice and the sound
     /// happen.
     /// </summary>
     void ChangeBoard(NotificationCenter.Notification note)
    {
        NotificationCenter.DefaultCenter.PostNotification(this, "FreashPartyBusSurface");
        MasterAudio.PlaySound("WheelUpdate", 1f, null , 0, null, false, false);
    }

    public GameDataEditor.GDECarData GetNowCar()
    {
        return cars[nowCar];
    }

    public void OnBack()
    {
        ChangeScene.StartChange("Cover",2);
    }

    public void FreashPage()
    {
    	// Each arrow is disabled at its end of the list, so with a single car both are disabled.
    	if(nowCar == 0)
    	{
    		leftButton.enabled = false;
    		leftImage.color = disableColor;
    	}
    	else 
    	{
    		leftButton.enabled = true;
    		leftImage.color = enableColor;

    	}
    	if(nowCar == cars.Count -1)
    	{
    		rightButton.enabled = false;
    		rightImage.color = disableColor;
    	}
    	else 
    	{
    		rightButton.enabled = true;
    		rightImage.color = enableColor;
    	}

        motorNameText.text=carsName[nowCar];

    	for (int i = 0; i < carShows.Count; i++) 
    	{
    		carShows[i].SetActive(false);
    	}

    	// Hiding all previews first leaves exactly the current one visible.
    	carShows[nowCar].SetActive(true);
       

        // The CarLock tween plays only when the lock state differs from the previous page.
        if (cars[nowCar].isunlcok)
        {
            if (isnowPageLock)
            {
                UITween.HideTween("CarLock");
                isnowPageLock = false;
            }
        }
        else
        {
            if (!isnowPageLock)
            {
                UITween.ShowTween("CarLock");
                isnowPageLock = true;
            }
        }
    	paints.CreatList(cars[nowCar].paint_list);
        paints.FreshSelect(cars[nowCar].nowpaint.Key);
    	wheels.CreatList(cars[nowCar].wheel_list);
    	wheels.FreshSelect(cars[nowCar].nowwheel.Key);



        upDateNeedMoney.text = string.Empty+cars[nowCar].upDateMoney;


        fullDateNeedMoney.text = "$"+cars[nowCar].fullyUpdatePricePrice;

        // Level 5 is the cap. From then on the coin upgrade button is hidden, and that is what
        // keeps UpgradeYes from raising the level further.
        if (cars[nowCar].nowLevel >= 5)
        {
            UITween.HideTween("UpgradeButton");
        }
        else {
            UITween.ShowTween("UpgradeButton");
        }

		// Stats grow linearly with level and reach their maximum at level 5, e.g. speed 40,
		// speedAdd 5 and level 2 give 50 now and 65 at most.
		float speedlevelValue = cars[nowCar].speed + cars[nowCar].nowLevel * cars[nowCar].speedAdd;
		float speedmaxlevelValue = cars[nowCar].speed + 5 * cars[nowCar].speedAdd;
		float handllevelValue = cars[nowCar].handl + cars[nowCar].nowLevel * cars[nowCar].handlAdd;
		float handlmaxlevelValue = cars[nowCar].handl + 5 * cars[nowCar].handlAdd;
        FreshPerformanceSlot(speedlevelValue,speedmaxlevelValue,handllevelValue,handlmaxlevelValue);

    	//price
    	carNeedMoney.text = string.Empty+cars[nowCar].money;
        purcharMotorPrice.text = "$" + cars[nowCar].buyItNowPrice;
    }

    private void FreshPerformanceSlot(float speedlevelValue , float speedmaxlevelValue , float handllevelValue , float handlmaxlevelValue)
    {
        // With a fullSpeedValue of 70, values of 50 and 65 become fills of about 0.71 and 0.93.
        float speedLevel_f = speedlevelValue / fullSpeedValue;
        float speedMaxLevel_f = speedmaxlevelValue / fullSpeedValue;
        float handlLevel_f = handllevelValue / fullHandleValue;
        float handlMaxLevel_f = handlmaxlevelValue / fullHandleValue;

        if (speedLevel != null)
        {
            speedLevel.value = speedLevel_f;   
        }
        if (speedLevelFillImage != null)
        {
            speedLevelFillImage.fillAmount = speedLevel_f;
        }
       
        // Unity's bool test on an object also treats a destroyed component as missing.
        if(speedMaxLevel)
        {
         speedMaxLevel.value = speedMaxLevel_f;   
        }
    
        if (speedMaxLevelFillImage != null)
        {
           speedMaxLevelFillImage.fillAmount = speedMaxLevel_f;
        }

        //speedLevelDot

        if (speedLevelDot != null)
        {
            // At a fill of 0.71 the dot stays visible at an x of about 64 with the default 90; at
            // 0.9 or more it is hidden.
            if (speedLevel_f >= 1 - maxFullPercentOffset)
            {
                speedLevelDot.enabled = false;
            }
            else
            {
                Vector3 pos = speedLevelDot.rectTransform.localPosition;
                pos.x = (dotFullPositionX) * speedLevel_f;
                speedLevelDot.rectTransform.localPosition = pos;
                speedLevelDot.enabled = true;
            }
        }



        if (handlLevel)
        {
            handlLevel.value = handlLevel_f;   
        }
        if (handlLevelFillImage != null)
        {
            handlLevelFillImage.fillAmount = handlLevel_f;
        }

        if (handlMaxLevel)
        {
            handlMaxLevel.value = handlMaxLevel_f;   
        }
        if (handlMaxLevelFillImage != null)
        {
            handlMaxLevelFillImage.fillAmount = handlMaxLevel_f;
        }

        //handLevelDot

        if (handLevelDot != null)
        {
            if (handlLevel_f >= 1 - maxFullPercentOffset)
            {
                handLevelDot.enabled = false;
            }
            else
            {
                Vector3 pos = handLevelDot.rectTransform.localPosition;
                pos.x = (dotFullPositionX) * handlLevel_f;
                handLevelDot.rectTransform.localPosition = pos;
                handLevelDot.enabled = true;
            }
        }

    }

    public void OnFullUpdate()
    {
        Debug.Log(GetNowCar().fullUpdatekey);
        // Bills the car's fullUpdatekey with this component, whose BuySucceeded override applies
        // the upgrade.
        SDKManager.Instance().BillItem(this, GetNowCar().fullUpdatekey);
    }

    public void OnClickUpdate()
    {
        // The string UpgradeYes names the confirm handler below, so keep it in step with that
        // method's name.
        InfoWindowsCtrl.AddInfo(gameObject, "Do you wanna upgrade this " + itemTypeName + "?", "UpgradeYes", false, string.Empty);
    }
    void UpgradeYes()
    {
        // Equal funds are enough: money 500 against a cost of 500 upgrades the car and leaves 0.
        if (Main.Sington().GetUserData().money >= cars[nowCar].upDateMoney)
        {
            Main.Sington().GetUserData().money -= cars[nowCar].upDateMoney;
            UpgradeVehicleSuccess();
        }
        else {
            InfoWindowsCtrl.AddInfo(gameObject, "Not enough cash!\nDo you want to buy some?", "GoShop", false, string.Empty);
        }
    }

    public void UpgradeVehicleSuccess()
    {
        cars[nowCar].nowLevel++;
        FreashPage();
        MasterAudio.PlaySound("Buy", 1f, null , 0, null, false, false);
    }

    public void BuyCar()
    {
        InfoWindowsCtrl.AddInfo(gameObject , "Do you wanna buy this "+itemTypeName+"?" , "BuyCarYes" , false, string.Empty);
    }

    void BuyCarYes()
    {
        // Uses the same rule as upgrading: funds equal to the price are enough, and the car is
        // unlocked before the page redraws.
        if (Main.Sington().GetUserData().money >= cars[nowCar].money)
        {
            Main.Sington().GetUserData().money -= cars[nowCar].money;

            cars[nowCar].isunlcok = true;

            FreashPage();
            MasterAudio.PlaySound("Buy", 1f, null , 0, null, false, false);
        }
        else 
        {
            InfoWindowsCtrl.AddInfo(gameObject , "Not enough cash!\nDo you want to buy some?" , "GoShop" , false , string.Empty);
        }
    }

    void GoShop()
    {
        ChangeScene.StartChange("Shop", 2);

    }

    public void OnLeft()
    {
        nowCar -=1;
        // Clamps at the first car rather than wrapping round.
        if(nowCar < 0)
        {
            nowCar = 0;
        }

        FreashPage();
        InfoWindowsCtrl.ClearInfo();
    }

    public void OnRight()
    {
        nowCar +=1;
        // A step past the last car is undone, so the index never reaches cars.Count.
        if(nowCar == cars.Count)
        {
            nowCar -=1;
        }
        InfoWindowsCtrl.ClearInfo();
        FreashPage();
    }

    public void PaintClick()
    {
        // The info window is cleared only when switching from the wheel banner.
        if (!inPaintPanelShow)
        {
            InfoWindowsCtrl.ClearInfo();
            inPaintPanelShow = true;
        }
        UITween.ShowTween("PaintBanner");
        UITween.HideTween("WheelBanner");
        UITween.HideTween("BoardBanner");
    }

    public void WheelClick()
    {
        if (inPaintPanelShow)
        {
            InfoWindowsCtrl.ClearInfo();
            inPaintPanelShow = false;
        }

        UITween.HideTween("PaintBanner");
        UITween.ShowTween("WheelBanner");
        UITween.HideTween("BoardBanner");
    }

    public void BoardClick()
    {

        UITween.HideTween("PaintBanner");
        UITween.HideTween("WheelBanner");
        UITween.ShowTween("BoardBanner");
        // GameObject.Find returns only active objects, so these three buttons must be active and
        // carry exactly these names. The chosen tab is tinted white and the others grey.
        GameObject.Find("BoardButton").GetComponent<Image>().color = Color.white;
        GameObject.Find("PaintButton").GetComponent<Image>().color = new Color(0.5f, 0.5f, 0.5f, 1);
        GameObject.Find("WheelButton").GetComponent<Image>().color = new Color(0.5f, 0.5f, 0.5f, 1);
    }


    void Update()
    {

    }

    public void ShakeBoatUnlockButtons(Button evt)
    {
        // Running shakes are killed and the scale is reset first, so repeated taps do not leave
        // the buttons at a drifted size.
        DOTween.Kill(motoCoinUnlock.transform);
        motoCoinUnlock.transform.localScale = Vector3.one;
        motoCoinUnlock.transform.DOShakeScale(shakeUnlockScaleDuration,shakeUnlockScaleStrenght);

        DOTween.Kill(motoUnlockStoreItem.transform);
        motoUnlockStoreItem.transform.localScale = Vector3.one;
        motoUnlockStoreItem.transform.DOShakeScale(shakeUnlockScaleDuration,shakeUnlockScaleStrenght);
    }
}

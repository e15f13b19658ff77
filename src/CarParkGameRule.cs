/*
 * Runs one level of a motorcycle passenger pickup and drop-off game. Start loads the level prefab
 * and the player's chosen vehicle from Resources and places the vehicle at the level start point.
 * It points the follow camera and the traffic at the vehicle, then subscribes to notifications
 * whose names match handler methods in this class. The get-on and get-off handlers lock player
 * control, drive passenger walk animations through the vehicle's MotorDriverAnimator, count
 * delivered passengers and then give control back. Update counts down the timer and watches for a
 * timeout or the final stop. The isFail and isWin flags keep the fail and win sequences from
 * running twice, and TimeManager.scale freezes play for the pause and result screens.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using System;
using DarkTonic.MasterAudio;

public class CarParkGameRule : MonoBehaviour {


    /// <summary>
    /// Set in Awake, so after each Awake it refers to the most recently woken rule object.
    /// </summary>
    public static CarParkGameRule instanse=null;
    public SmoothFollow followCamera;
    public FollowCameraRotation followCameraRotation;
    public MotorDriverFirstView motorDriverFirstView;
    public Transform targetStartPoint;
    public GameObject player;
    public RMCRealisticMotorcycleController userCar;
    public MotorDriverAnimator userCarDriverAnimator;
    public LevelCreator levelCreator;

    public bool inSkipState;

    /// <summary>
    /// Same backing counter as nowGoods. Each finished drop-off increments it, and ShowWinUI
    /// multiplies it by passagerGetOffAward for the reward.
    /// </summary>
    public int currentPassagerGetOff
    {
        get
        {
            return nowGoods;
        }
        set
        {
            nowGoods = value;
        }
    }

    public string[] cameraList;
    public CarParkUICtrl uiCtrl;
    public int nowCameraIndex;
    /// <summary>
    /// Kilometres per hour. ShowSkidMotor divides it by 3.6 to get metres per second, so 40 becomes
    /// about 11.1 m/s.
    /// </summary>
    public float maxSpeedGetInDoor = 40;
    /// <summary>
    /// Also in km/h. DelaySkidPosition sets this speed, converted to m/s, along the skid target's
    /// forward direction.
    /// </summary>
    public float maxSpeedSkidInDoor = 40;
    public bool loadExcelData;
    public bool isFail;
    public bool EditorLevel;
    public string crashInfo = "Your motorcycle crashed!";
    /// <summary>
    /// Money per delivered passenger. For example, 3 passengers × 50 adds 150 on a win.
    /// </summary>
    public int passagerGetOffAward = 50;

    private int nowGoods;

    public  bool checkShowWin;
    public  TrafficCtrlCenter trafficCtrlCenter;
    /// <summary>
    /// Read from the user data on every access rather than cached, so changing nowlevel changes the
    /// result immediately.
    /// </summary>
    public int level
    {
        get
        {
            return Main.Sington().GetUserData().nowlevel;
        }
    }
    public ParkingGetOnArea currentGetOnArea;
    public ParkingGetOffArea currentGetOffArea;
    /// <summary>
    /// Seconds remaining. Start overwrites it from the level data. In editor levels it starts at 1
    /// and Update counts it up instead.
    /// </summary>
    public float time = 100;

    public float hp = 3;



    public GameObject finalPoint
    {
        get
        {
            return levelCreator.finalPoint;
        }
    }
    /// <summary>
    /// Awake runs before any Start, so other scripts can already reach instanse in their own Start.
    /// </summary>
    void Awake()
    {
        instanse = this;
    }

    public bool isWin;
    // Use this for initialization
    void Start () {
        MotorSkidPosition.ResetSkipPosition();
        // Removes a leftover loading screen object carried over from the previous scene, if there
        // is one.
        var lod = FindObjectOfType<Loading>();
        if(lod!=null)
        {
            Destroy(lod.gameObject);
        }
        SDKManager.Instance().ShowInterstitialAds();

        followCameraRotation = followCamera.gameObject.GetComponent<FollowCameraRotation>();
        // Passing true snaps the camera into place at once instead of letting it move there from
        // its previous position.
        SetCameraByName(cameraList[nowCameraIndex],true);
        NotificationCenter.DefaultCenter.AddObserver(this, "ParkComplete");
        NotificationCenter.DefaultCenter.AddObserver(this, "BusPeopleGoInOver");
        NotificationCenter.DefaultCenter.AddObserver(this, "MissionComplete");
        NotificationCenter.DefaultCenter.AddObserver(this, "OutSide");
        NotificationCenter.DefaultCenter.AddObserver(this, "LevelParkingAreaMade");
        NotificationCenter.DefaultCenter.AddObserver(this, "MotorBikeBeginGetOn");
        NotificationCenter.DefaultCenter.AddObserver(this, "MotorBikeEndGetOn");
        NotificationCenter.DefaultCenter.AddObserver(this, "MotorBikeBeginGetOff");
        NotificationCenter.DefaultCenter.AddObserver(this, "MotorBikeEndGetOff");
        NotificationCenter.DefaultCenter.AddObserver(this, "MotorBikeGetInAreaPark");
        NotificationCenter.DefaultCenter.AddObserver(this, "MotorBikeGetOffAreaPark");
        NotificationCenter.DefaultCenter.AddObserver(this, "SetRotationCamera");
        NotificationCenter.DefaultCenter.AddObserver(this, "SetNormalCamera");
        NotificationCenter.DefaultCenter.AddObserver(this, "MotorBikeFlashBlack");
        NotificationCenter.DefaultCenter.AddObserver(this, "MotorSkid");
        NotificationCenter.DefaultCenter.AddObserver(this, "SetPassagerDirection");

        Invoke("PlayMusic", 0.1f);
        if (!EditorLevel)
        {
            // The prefab path is built from the level number: level 3 loads "Level/Level3". In
            // editor levels, levelCreator must already be assigned in the scene, because no prefab
            // is loaded.
            levelCreator = ((GameObject)Instantiate(Resources.Load("Level/Level" + Main.Sington().GetUserData().nowlevel))).GetComponent<LevelCreator>();
            time = Main.Sington().GetNowLevelData(this.level).Time;
        }
        else
        {
            time = 1;
        }
        // Runs the same level creator calls used after each pickup and drop-off, passing no get-on
        // area, before play begins.
        levelCreator.MotorBikeEndGetOn(null);
        levelCreator.MotorBikeEndGetOff();
        // The final point stays hidden until the last drop-off, when MotorBikeEndGetOff shows it.
        if (levelCreator.finalPoint != null)
        {
            levelCreator.finalPoint.SetActive(false);
        }

        // The vehicle prefab comes from "Bus/" plus the player's chosen vehicle name. It is
        // activated here in case the prefab was saved inactive.
        GameObject bus = (GameObject) Instantiate(Resources.Load("Bus/"+Main.Sington().GetUserData().nowcar));
        if (!bus.activeSelf)
        {
            bus.SetActive(true);
        }
        if (levelCreator.startPoint != null)
        {
            bus.transform.position = levelCreator.startPoint.transform.position;
            bus.transform.rotation = levelCreator.startPoint.transform.rotation;
        }
        else
        {
            Debug.Log("Start Point is Null");
        }



        trafficCtrlCenter.playerTarget = bus.transform;
        userCar = bus.GetComponent<RMCRealisticMotorcycleController>();
        userCarDriverAnimator = bus.GetComponent<MotorDriverAnimator>();
        motorDriverFirstView = bus.GetComponentInChildren<MotorDriverFirstView>();
        // The camera follows the vehicle's child named "CameraTarget", not the vehicle root.
        followCamera.target = bus.transform.FindChild("CameraTarget");
        if (levelCreator.startPoint != null)
        {
            levelCreator.startPoint.SetActive(false);
        }
        if (Main.Sington().GetUserData().nowlevel == 1)
        {
        }
        // The counter text shows delivered passengers over missionCount, for example "0/3" at the
        // start.
        uiCtrl.FreashGoodData(currentPassagerGetOff +"/"+levelCreator.missionCount.ToString());
        SetHideSkipButton();
        // Control stays locked until the BusPeopleGoInOver notification enables it.
        SetUserControlState(false);
    }


    public void SetStartPoint(NotificationCenter.Notification note)
    {
        targetStartPoint = ((StartPoint)note.sender).transform;
    }
    public void SetRotationCamera(NotificationCenter.Notification note)
    {
        SetCameraByName("RotationCamera", false);
    }
    public void SetNormalCamera(NotificationCenter.Notification note)
    {
        SetCameraByName(cameraList[nowCameraIndex], false);
    }
    /// <summary>
    /// Passing true also forces an immediate camera update, so the view jumps instead of moving
    /// smoothly.
    /// </summary>
    void SetCameraByName(string targetname,bool setPositionRightNow=false)
    {
        followCamera.ChangeCameraByName(targetname);
        if (setPositionRightNow)
        {
            followCamera.UpdateCamera(true);
        }
    }
    /// <summary>
    /// Each tip prefab is created only on its own level.
    /// </summary>
    public void ShowTip1()
    {
        if(Main.Sington().GetUserData().nowlevel==1)
        {
           Instantiate(Resources.Load("Tip1"));
        }
    }
    public void ShowTip1Two()
    {
        if (Main.Sington().GetUserData().nowlevel == 1)
        {
            Instantiate(Resources.Load("Tip1-2"));
        }
    }
    public void ShowTip2()
    {
        if(Main.Sington().GetUserData().nowlevel == 2)
        {
            Instantiate(Resources.Load("Tip2"));
        }
    }
    public void ShowTip3()
    {
        if (Main.Sington().GetUserData().nowlevel == 3)
        {
            Instantiate(Resources.Load("Tip3"));
        }
    }
    void PlayMusic()
    {
        MasterAudio.StartPlaylist("InGame");
    }
    // Update is called once per frame
    void Update ()
    {
        // The countdown pauses while the vehicle is controlled by another script and stops after a
        // win. In editor levels, time only grows from 1, so no timeout can happen.
        if (!EditorLevel)
        {
            if (!userCar.controlByOther)
            {
                if (time > 0 && !isWin)
				{
                    time -= Time.deltaTime;
                }
            }
        }
        else
        {
            time += Time.deltaTime;
        }

      
        // isFail makes the timeout fire once and also stops it after a crash has already failed
        // the level. The fail panel opens 1 second after the message.
        if (time <= 0&&!isFail)
        {
            isFail = true;
            uiCtrl.ShowInfo("Time Out!");
            DOVirtual.DelayedCall(1, ShowFail);
            MasterAudio.PlaySound("TimeOut");
        }

        // DelaySkidPosition raises checkShowWin. The cheer runs 0.5 s after the vehicle's speed
        // drops below stopSpeedOffset.
        if(checkShowWin)
        {
            if (userCar.GetRigid.velocity.magnitude < stopSpeedOffset)
            {
                checkShowWin = false;
                DOVirtual.DelayedCall(0.5f, () => { ShowCheerGesture(); });
               
            }
        }
    }
    void ShowFail()
    {
        Loading.ShowInterstitialAds();
        // Scale 0 freezes game time behind the fail panel. The scene-loading buttons set it back
        // to 1.
        TimeManager.scale = 0;
        uiCtrl.OpenFail();

    }
    void ParkComplete(NotificationCenter.Notification note)
    {
        followCamera.ChangeCameraByName("Camera2");
        SetUserControlState(false);
    }

    /// <summary>
    /// Crash handling happens only on the first failure: the explosion shows at 1 s, the crash
    /// message at 2.5 s, and the fail panel 2 s after that.
    /// </summary>
    void OutSide(NotificationCenter.Notification note)
    {
        Debug.Log("Out Side "+Time.time);
        followCamera.ChangeCameraByName("Dead");
        SetUserControlState(false);
        if (!isFail)
        {
            Invoke("ShowOutSideOver", 2.5f);
            Invoke("ShowExplosion", 1f);
            // In first-person view the camera is parented under the driver view transform.
            // Stepping to the next camera in the list moves it back under its normal parent before
            // the vehicle is hidden.
            if ((motorDriverFirstView != null && motorDriverFirstView.enabled)||followCamera.cameraName=="FirstView")
            {
                ChangeCameraViewWithCarControl();
            }
        }

        // Half-speed slow motion. Raising the centre of mass to 5 units up makes the motorcycle
        // tip over easily.
        TimeManager.scale = 0.5f;
        userCar.GetComponent<Rigidbody>().centerOfMass =new Vector3(0,5,0);
        // isFail is set only after the check above, so only the first crash schedules the
        // explosion and the panels.
        isFail = true;

    }
    void SetPassagerDirection(NotificationCenter.Notification note)
    {
        if(userCar!=null)
        {
            // The sender must be a PassagerSoundEffectTrigger, because the cast throws otherwise.
            PassagerSoundEffectTrigger passagerSoundEffectTrigger = (PassagerSoundEffectTrigger)note.sender;
            passagerSoundEffectTrigger.SetFaceToMotorDriver(userCarDriverAnimator);
        }
    }
    void ShowExplosion()
    {
        // Makes the body kinematic and deactivates the vehicle, then clears the camera target so
        // the camera stops following. The explosion spawns at the last position.
        userCar.GetRigid.isKinematic = true;
        userCar.gameObject.SetActive(false);
        followCamera.target = null;
        Instantiate(Resources.Load("fireExplosionBase"), userCar.gameObject.transform.position, userCar.gameObject.transform.rotation);
        MasterAudio.PlaySound("explosion");
    }
    void GoodChange(NotificationCenter.Notification note)
    {
        
        // Copies the sender's current goods total. Reaching zero schedules a loss check 1 s later,
        // unless the level has already failed.
        nowGoods = ((GoodTriger)note.sender).totleGoods;
        uiCtrl.FreashGoodData(((GoodTriger)note.sender).totleGoods + "/" + ((GoodTriger)note.sender).goods.Length);
        if (nowGoods==0&&!isFail)
        {
            Invoke("ShowGoodLoseOver", 1f);
        }
    }
    void ShowGoodLoseOver()
    {
        // Checks again after the delay, so goods regained within that second cancel the loss.
        if (nowGoods == 0)
        {
            isFail = true;
            uiCtrl.ShowInfo("All the goods lost!");
            DOVirtual.DelayedCall(2, ShowFail);
            MasterAudio.PlaySound("TimeOut");
        }
    }

    void ShowOutSideOver()
    {
        TimeManager.scale = 0.5f;
        uiCtrl.ShowInfo(this.crashInfo);
        DOVirtual.DelayedCall(2, ShowFail);
        MasterAudio.PlaySound("TimeOut");
    }

    void LevelParkingAreaMade(NotificationCenter.Notification note)
    {

    }

	void BusPeopleGoInOver(NotificationCenter.Notification note)
    {
        // Hands control to the player and restores the chosen camera once the opening sequence
        // ends.
        SetUserControlState(true);
        followCamera.ChangeCameraByName(cameraList[nowCameraIndex]);
        
    }

    # region  Get and Get Off Passager
    public void SetShowSkipButton()
    {
        uiCtrl.SetSkipButtonState(true);
    }

    public void SetHideSkipButton()
    {
        uiCtrl.SetSkipButtonState(false);
    }
    public void SkipThePasagerWalkAnimator()
    {
        // inSkipState is read later by SetToWalkOnTargetPosition, SetToWalkOffTargetPosition and
        // MotorBikeEndGetOff, which snap the passenger and clear the flag.
        inSkipState = true;
        if (userCarDriverAnimator.currentPassager.isGettingOn)
        {
            userCarDriverAnimator.currentPassager.SkipWalkOn();
        }
        else if (userCarDriverAnimator.currentPassager.isGettingOff)
        {
            userCarDriverAnimator.currentPassager.SkipWalkOff();
        }
    }
    void MotorBikeBeginGetOn(NotificationCenter.Notification note)
    {

        SetUserControlState(false);
        // The skip button appears only after 0.5 s, so the walk animation has already started.
        DOVirtual.DelayedCall(0.5f, () =>
        {
            SetShowSkipButton();
        });

    }
    /// <summary>
    /// The screen flash begins first. The seating, the skip snap and the return of control all run
    /// 0.5 s later, during the fade.
    /// </summary>
    void MotorBikeEndGetOn(NotificationCenter.Notification note)
    {
        MotorBikeFlashBlack(null);
        DOVirtual.DelayedCall(0.5f, () => { SetPassagerSeatState(true); });
        DOVirtual.DelayedCall(0.5f, () => { SetToWalkOnTargetPosition(); });
        SetHideSkipButton();
        DOVirtual.DelayedCall(0.5f, () => { SetUserControlState(true); });
        // The passenger is unparented here and then parented to the seat 0.5 s later by
        // SetPassagerSeatState(true).
        userCarDriverAnimator.currentPassager.transform.SetParent(null);
        levelCreator.MotorBikeEndGetOn(currentGetOnArea);
        SetCameraByName(cameraList[nowCameraIndex]);
        if (Main.Sington().GetUserData().nowlevel == 1)
        {
            DOVirtual.DelayedCall(1f, () =>
            {
                ShowTip1Two();
            });
        }
    }
    void SetToWalkOnTargetPosition()
    {
        // Only a skipped walk is snapped to its end position. A normal walk has already arrived
        // there.
        if (inSkipState)
        {
            userCarDriverAnimator.currentPassager.SetToWalkOnTargetPosition();
            inSkipState = false;
        }
    }

    void MotorBikeBeginGetOff(NotificationCenter.Notification note)
    {

        MotorBikeFlashBlack(null);
        SetUserControlState(false);

        // The passenger leaves the seat at 0.5 s, and the skip button appears at 1 s.
        DOVirtual.DelayedCall(1f, () => { SetShowSkipButton(); });

        DOVirtual.DelayedCall(0.5f, () => { SetPassagerSeatState(false); });
    }
    void MotorBikeEndGetOff(NotificationCenter.Notification note)
    {
        // A skipped drop-off gets a fade, then the passenger is snapped to the drop target 0.5 s
        // later.
        if (inSkipState)
        {
            MotorBikeFlashBlack(null);
            DOVirtual.DelayedCall(0.5f, SetToWalkOffTargetPosition);
        }
        SetHideSkipButton();
        levelCreator.MotorBikeEndGetOff();
        currentPassagerGetOff++;
        uiCtrl.FreashGoodData(currentPassagerGetOff + "/" + levelCreator.missionCount.ToString());

        SetCameraByName(cameraList[nowCameraIndex]);
        // When skipping, the passenger reference is kept until SetToWalkOffTargetPosition uses it
        // and then clears it.
        if (!inSkipState)
        {
            userCarDriverAnimator.currentPassager = null;
        }
        bool showMissionFinalPoint = true;
        // With missionCount 3, the third drop-off makes the count equal. The final point then
        // appears at zero scale. If the level has no final point, the mission completes at once
        // and control stays locked.
        if (currentPassagerGetOff == levelCreator.missionCount)
        {
            if (levelCreator.finalPoint != null)
            {
                levelCreator.finalPoint.SetActive(true);
                levelCreator.finalPoint.transform.localScale = Vector3.zero;
            }
            else
            {
                MissionComplete(null);
                showMissionFinalPoint = false;
            }
        }
        if (showMissionFinalPoint)
        {
            if (inSkipState)
            {
                // When skipping, control returns 0.5 s later, after the passenger has been snapped
                // off.
                DOVirtual.DelayedCall(0.5f, () => { SetUserControlState(true); });
            }
            else
            {
                SetUserControlState(true);
            }
        }
        if (Main.Sington().GetUserData().nowlevel == 2)
        {
            DOVirtual.DelayedCall(1f, () =>
            {
                ShowTip2();
            });
        }
    }

    public void SetToWalkOffTargetPosition()
    {
        if (inSkipState)
        {
            userCarDriverAnimator.currentPassager.SetToWalkOffTargetPosition();
            // The reference is cleared here because MotorBikeEndGetOff kept it while in skip
            // state.
            userCarDriverAnimator.currentPassager = null;
            inSkipState = false;
        }
    }

    /// <summary>
    /// The sender must be the ParkingGetOnArea. After a whistle, boarding starts 1 s later, with
    /// control locked.
    /// </summary>
    void MotorBikeGetInAreaPark(NotificationCenter.Notification note)
    {
        SetUserControlState(false);
        MasterAudio.PlaySound("whistling");
        currentGetOnArea = (ParkingGetOnArea)note.sender;
        DOVirtual.DelayedCall(1, ()=> {  GetOnMotorWithDelay(currentGetOnArea); });
    }
    void GetOnMotorWithDelay(ParkingGetOnArea getOnArea)
    {
        userCarDriverAnimator.currentPassager = getOnArea.currentPasssager;
        // A negative local x means the passenger target is on the vehicle's left. That side uses
        // path 0 and the "RightSide" camera; the other side uses path 1 and "LeftSide". For
        // example, a target at local x = -2 takes path 0.
        if (userCarDriverAnimator.transform.InverseTransformPoint(getOnArea.passagerTargetTransform.position).x < 0)
        {
            userCarDriverAnimator.currentPassager.BeginGetOn(userCarDriverAnimator.passagerGetOnPath[0]);
            SetCameraByName("RightSide");
        }
        else
        {
            userCarDriverAnimator.currentPassager.BeginGetOn(userCarDriverAnimator.passagerGetOnPath[1]);
            SetCameraByName("LeftSide");
        }
        userCarDriverAnimator.currentPassager.getOnParkingArea = getOnArea.gameObject;
    }
    /// <summary>
    /// Enables or disables both the vehicle input and the on-screen control buttons together.
    /// </summary>
    public void SetUserControlState(bool controlFlag)
    {
        Debug.Log("set Control State "+ controlFlag+" Time "+Time.time);
        userCar.canControl = controlFlag;
        uiCtrl.SetControlButtonsState(controlFlag); 
    }
    void MotorBikeGetOffAreaPark(NotificationCenter.Notification note)
    {
        SetUserControlState(false);
        currentGetOffArea = (ParkingGetOffArea)note.sender;
        // Uses the same side test as boarding, with passagerGetOffPath and the drop-off target as
        // the walk destination. The drop-off area is stored in the passenger's getOnParkingArea
        // field as well.
        if (userCarDriverAnimator.transform.InverseTransformPoint(currentGetOffArea.passagerTargetTransform.position).x < 0)
        {
            userCarDriverAnimator.currentPassager.BeginGetOff(userCarDriverAnimator.passagerGetOffPath[0], currentGetOffArea.passagerTargetTransform);
            SetCameraByName("RightSide");
        }
        else
        {
            userCarDriverAnimator.currentPassager.BeginGetOff(userCarDriverAnimator.passagerGetOffPath[1], currentGetOffArea.passagerTargetTransform);
            SetCameraByName("LeftSide");
        }
        userCarDriverAnimator.currentPassager.getOnParkingArea = currentGetOffArea.gameObject;
    }
    /// <summary>
    /// On boarding, the IK weight is set to 1 and the passenger is parented to the seat with zeroed
    /// local position and rotation. On leaving, the weight is set to 0 and the passenger is
    /// detached.
    /// </summary>
    public void SetPassagerSeatState(bool isGetOnState=true)
    {
        if (isGetOnState)
        {
            userCarDriverAnimator.SetPassagerIkControlWeight(1);
            userCarDriverAnimator.currentPassager.transform.SetParent(userCarDriverAnimator.passagerTargetTransform);
            userCarDriverAnimator.currentPassager.transform.localPosition = Vector3.zero;
            userCarDriverAnimator.currentPassager.transform.localRotation=Quaternion.identity;
        }
        else
        {
            userCarDriverAnimator.SetPassagerIkControlWeight(0);
            userCarDriverAnimator.currentPassager.transform.SetParent(null);
        }

    }
    # endregion

    #region  Perform Effect

    void MotorBikeFlashBlack(NotificationCenter.Notification note)
    {
        FadeEffect.DoFade(0.25f, gameObject, string.Empty, 0.5f);
    }
    /// <summary>
    /// The callback runs 1 s after the fade starts. A null callback is skipped.
    /// </summary>
    void MotorBikeFlashBlackWithCallBack(Action callBack)
    {
        MotorBikeFlashBlack(null);
        if(callBack!=null)
        {
             DOVirtual.DelayedCall(1, () => { callBack(); });
        }
    }

    /// <summary>
    /// Only the buttons are disabled here. The completion effect follows 0.1 s later.
    /// </summary>
    void MissionComplete(NotificationCenter.Notification note)
    {
        uiCtrl.SetControlButtonsState(false);
        DOVirtual.DelayedCall(0.1f, ShowCompleteEffect);
    }

    void MotorSkid(NotificationCenter.Notification note)
    {
        DOVirtual.DelayedCall(0.5f, () => { MotorBikeFlashBlack(null); });

        // The sender must be a MotorSkidPosition. Its target transform is where the vehicle is
        // placed for the final skid.
        MotorSkidPosition target = (MotorSkidPosition)note.sender;
        ShowSkidMotor(target.targetTransformPosition);

    }


    /// <summary>
    /// A speed threshold in metres per second. The win sequence waits until the vehicle moves
    /// slower than this.
    /// </summary>
    public float stopSpeedOffset = 0.1f;

    /// <summary>
    /// 开始刹车
    /// </summary>
    void ShowSkidMotor(Transform targetNewTransform)
    {
        // Zeroes the inputs and limits speed to maxSpeedGetInDoor, keeping the direction. For
        // example, 20 m/s with the default 40 km/h becomes 11.1 m/s. One second later the vehicle
        // is moved to the skid target.
        SetUserControlState(false);
        SetCameraByName("LeftSide");
        userCar.UpdateInputs(0, 0,false);
        if (userCar.GetRigid.velocity.magnitude >= (maxSpeedGetInDoor/3.6f))
        {
            userCar.GetRigid.velocity = userCar.GetRigid.velocity.normalized * (maxSpeedGetInDoor / 3.6f);
        }
        userCarDriverAnimator.ToggleWheelSkidAnyway(true);
       DOVirtual.DelayedCall(1, () => { DelaySkidPosition(targetNewTransform); }); 
    }
    /// <summary>
    /// 延迟刹停位置
    /// </summary>
    void DelaySkidPosition(Transform targetNewTransform)
    {
        // Teleports the vehicle onto the target, faces it along the target's forward, and launches
        // it at maxSpeedSkidInDoor. Then Update is told to wait for it to stop.
        SetUserControlState(false);
        userCar.UpdateInputs(0, -1,true);
        userCarDriverAnimator.ToggleWheelSkidAnyway(true);
        userCar.transform.forward = targetNewTransform.forward;
        userCar.transform.position = targetNewTransform.position;
        userCar.GetRigid.velocity = (maxSpeedSkidInDoor / 3.6f) * targetNewTransform.forward;
        checkShowWin = true;
    }


    /// <summary>
    /// Stops input and skid effects before the shared completion effect runs.
    /// </summary>
    public void ShowCheerGesture()
    {
        SetUserControlState(false);
        userCar.UpdateInputs(0, 0, false);
        userCarDriverAnimator.ToggleWheelSkidAnyway(false);
        ShowCompleteEffect();
    }

    void ShowCompleteEffect()
    {
        // Both MissionComplete and ShowCheerGesture can reach this method. isWin lets only the
        // first call play the result.
        if (isWin)
        {
            return;
        }
        isWin = true;
        uiCtrl.SetControlButtonsState(false);
        MasterAudio.StopAllPlaylists();
        MasterAudio.PlaySound("LevelComplete");
        DOVirtual.DelayedCall(2, ShowWinUI);
    }

    void ShowWinUI()
    {
        Loading.ShowInterstitialAds();
        TimeManager.scale = 0;
        followCameraRotation.rotationSpeed = 45;
        followCameraRotation.rotationIgnoreTimeScale = true;
        followCameraRotation.currentAngleOffset = 0;
        SetRotationCamera(null);
        uiCtrl.OpenWin();

        UITween.SetTweenHide("winOver");
        UITween.SetTweenHide("winOverButton");
        UITween.SetTweenHide("Star1");
        UITween.SetTweenHide("Star2");
        UITween.SetTweenHide("Star3");

        int nowSelectStars = 0;
        float delay = 1;
        // Each star threshold is checked on its own against the remaining time, which must be
        // strictly greater. With thresholds 30, 50 and 70 and 55 s left, stars 1 and 2 show and
        // delay becomes 1.6.
        if (time > Main.Sington().GetNowLevelData(this.level).g1st)
        {
            delay += 0.3f;
            UITween.ShowTween("Star1");
            nowSelectStars++;
           
        }
        if (time > Main.Sington().GetNowLevelData(this.level).g2st)
        {
            UITween.ShowTween("Star2");
            delay += 0.3f;
            nowSelectStars++;
        }

        if (time > Main.Sington().GetNowLevelData(this.level).g3st)
        {
            UITween.ShowTween("Star3");
            delay += 0.3f;
            nowSelectStars++;
        }

        int getMoney = 0;
        int getExtraStars = 0;
        // Only stars beyond the stored best pay out. With a previous best of 1 and 3 stars now,
        // the player gets 2 × the level money, and the stored best becomes 3.
        if (nowSelectStars > Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).nowStars)
        {
            getExtraStars = nowSelectStars - Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).nowStars;
            getMoney = (nowSelectStars - Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).nowStars) * (Main.Sington().GetNowLevelData(this.level).money);
            Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).nowStars = nowSelectStars;

        }
        // The next level is unlocked only if level data for it exists.
        if (Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel + 1) != null)
        {
        Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel + 1).isunlcok = true;
        }
        uiCtrl.SetWinInfo(getMoney, nowGoods * passagerGetOffAward, "x" + getExtraStars + "    x" + Main.Sington().GetNowLevelData(this.level).money, "x" + nowGoods + "    x" + passagerGetOffAward);
        // Adds the star money plus nowGoods × passagerGetOffAward, for example 3 × 50.
        Main.Sington().GetUserData().money += (getMoney + nowGoods * passagerGetOffAward);
        
        DOVirtual.DelayedCall(delay, ()=> {UITween.ShowTween("winOver");});

        // The final button appears only through the rating handler's completion callback, one
        // second after the "winOver" tween.
        DOVirtual.DelayedCall(delay + 1, () => { RatemeLevelHandler.GetInstance().CompleteLevel(this.level.ToString(), ()=> { UITween.ShowTween("winOverButton"); }); });
    }
    void HitSomeThing(NotificationCenter.Notification note)
    {

    }

  
    # endregion

    #region Camera Control
    public void CameraNextChange()
    {
        // Camera switching is ignored while control is locked.
        if (!userCar.canControl)
        {
            return;
        }
        ChangeCameraViewWithCarControl();
    }
    void ChangeCameraViewWithCarControl()
    {
        // Wraps around the list: with 3 cameras, index 2 moves to 3 and resets to 0.
        nowCameraIndex++;
        if (nowCameraIndex == cameraList.Length)
        {
            nowCameraIndex = 0;
        }
        if (cameraList[nowCameraIndex] == "FirstView"&&motorDriverFirstView!=null)
        {
            ToggleFirstView(true);
        }
        else
        {
            ToggleFirstView(false);
            followCamera.ChangeCameraByName(cameraList[nowCameraIndex]);
        }

    }
    /// <summary>
    /// Returns true only when first-person view was applied. Otherwise the camera goes back under
    /// normalTargetCameraParent with a zeroed local pose.
    /// </summary>
    bool ToggleFirstView(bool isFirstView)
    {
        if (isFirstView && motorDriverFirstView != null)
        {
            motorDriverFirstView.FreshRotation();
            followCameraRotation.targetCamera.transform.parent = motorDriverFirstView.currentTransform;
            followCameraRotation.targetCamera.transform.localPosition = Vector3.zero;
            followCameraRotation.targetCamera.transform.localRotation = Quaternion.identity;
            motorDriverFirstView.enabled = isFirstView;
            return true;
        }
        else
        {
            followCameraRotation.targetCamera.transform.parent = followCameraRotation.normalTargetCameraParent;
            followCameraRotation.targetCamera.transform.localPosition = Vector3.zero;
            followCameraRotation.targetCamera.transform.localRotation = Quaternion.identity;
            if (motorDriverFirstView != null)
            {
                motorDriverFirstView.enabled = isFirstView;
            }
        }
        return false;
    }
    #endregion

    #region SetUp UIRule
    public void ShowPause()
    {
        // Pausing is blocked while control is locked or after a win.
        if(!userCar.canControl||isWin)
          
        {
            return;
        }
        // Scale 0 freezes gameplay behind the pause panel until HidePause sets it back to 1.
        SDKManager.Instance().ShowInterstitialAds(SDKManager.InterstitialAdsType.InterstitialAd);
        TimeManager.scale = 0;
        uiCtrl.OpenPause();
    }

    public void HidePause()
    {
        TimeManager.scale = 1;
        uiCtrl.ClosePause();
    }

    public void OnMenu()
    {
        // Each scene change resets the time scale to 1 first, because the pause and result screens
        // leave it at 0.
        TimeManager.scale = 1;
        Loading.LoadScene("Cover");
    }

    public void OnLevelSelect()
    {
        TimeManager.scale = 1;
        Loading.LoadScene("Garage");
    }

    public void OnReset()
    {
        TimeManager.scale = 1;
        Loading.LoadScene(Application.loadedLevelName);
    }

    /// <summary>
    /// With no next level, the game goes to the cover scene. If the next level belongs to another
    /// scene, it goes to level select. Otherwise it advances nowlevel and opens the garage.
    /// </summary>
    public void OnNextLevel()
    {
        TimeManager.scale = 1;
        if (Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel + 1) == null)
        {
            Loading.LoadScene("Cover");
            return;
        }
        if (Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel + 1).belongscene != Main.Sington().GetUserData().nowScene)
        {
            Loading.LoadScene("LevelSelect");
            return;
        }
        Main.Sington().GetUserData().nowlevel += 1;
        Loading.LoadScene("Garage");
    }
    #endregion
}

// The Garage scene: browse, buy, upgrade, paints, wheels and boards, daily bonus and the turntable.
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Builds the Garage scene's objects, fills the Garage script's fields with them and wires each
    /// button's onClick persistently to a Garage handler. The turntable, its camera and BusSpace
    /// are created outside the canvas.
    /// </summary>
    static void Garage()
    {
        Transform canvas = Canvas();
        Garage g = Add<Garage>("Garage", canvas);
        // Each arrow button gets its own Image, kept as leftImage or rightImage, so the script can
        // tint it with disableColor (mid grey) or enableColor (white).
        g.leftImage = (g.leftButton = Press("Left", canvas, g.OnLeft)).gameObject.AddComponent<Image>();
        g.rightImage = (g.rightButton = Press("Right", canvas, g.OnRight)).gameObject.AddComponent<Image>();
        g.disableColor = new Color(0.5f, 0.5f, 0.5f, 1);
        g.enableColor = Color.white;
        g.motorNameText = Label("MotorName", canvas);
        g.carsName = new[] { "Scooter", "Cruiser", "Racer" };
        // Bar passes back the slider and, through out, its Fill image. The Max bars are separate
        // sliders, and each dot image is a child of the current-level slider.
        g.speedLevel = Bar("Speed", canvas, out g.speedLevelFillImage);
        g.speedMaxLevel = Bar("SpeedMax", canvas, out g.speedMaxLevelFillImage);
        g.speedLevelDot = Add<Image>("SpeedDot", g.speedLevel.transform);
        g.handlLevel = Bar("Handling", canvas, out g.handlLevelFillImage);
        g.handlMaxLevel = Bar("HandlingMax", canvas, out g.handlMaxLevelFillImage);
        g.handLevelDot = Add<Image>("HandlingDot", g.handlLevel.transform);
        // The upgrade price label sits inside UpgradeButton, which sits inside the "Upgrade" tween
        // panel. That panel starts at scale 0, so the button starts hidden.
        g.upDateNeedMoney = Label("UpgradePrice", Press("UpgradeButton", Panel("Upgrade", canvas, "UpgradeButton").transform, g.OnClickUpdate).transform);
        g.fullDateNeedMoney = Label("FullUpgradePrice", Press("FullUpgrade", canvas, g.OnFullUpdate).transform);
        Press("Play", canvas, g.Play).transform.localPosition = new Vector3(0, -300, 0);
        // The lock overlay covers Play while it shows; its own button shakes the unlock buttons.
        UITween carLock = Panel("CarLock", canvas, "CarLock");
        // Panel creates the lock overlay at scale 0. These two lines start it shown, at scale 1,
        // to match isShow.
        carLock.isShow = true;
        carLock.transform.localScale = Vector3.one;
        Button cover = Add<Button>("LockCover", carLock.transform);
        // The cover has Play's position, (0, -300), and is 400 × 120 in size. It is built after
        // Play, so the host's Covers test finds it above Play while the lock panel's scale is not
        // zero.
        cover.transform.localPosition = new Vector3(0, -300, 0);
        ((RectTransform)cover.transform).sizeDelta = new Vector2(400, 120);
        // Each click passes the cover button itself as the argument to ShakeBoatUnlockButtons,
        // because this is the object-argument form of the persistent listener.
        UnityEventTools.AddObjectPersistentListener(cover.onClick, g.ShakeBoatUnlockButtons, cover);
        g.carNeedMoney = Label("CarPrice", (g.motoCoinUnlock = Press("CoinUnlock", carLock.transform, g.BuyCar)).transform);
        g.motoUnlockStoreItem = Add<Button>("BuyItNow", carLock.transform);
        g.purcharMotorPrice = Label("BuyItNowPrice", g.motoUnlockStoreItem.transform);
        // BuyItNow sits on the same object as the buy button. It points back to the Garage through
        // garageControl, and the button's click goes to its OnPurchaseMoto.
        BuyItNow buyItNow = g.motoUnlockStoreItem.gameObject.AddComponent<BuyItNow>();
        buyItNow.garageControl = g;
        UnityEventTools.AddPersistentListener(g.motoUnlockStoreItem.onClick, buyItNow.OnPurchaseMoto);
        g.paints = List("Paints", canvas, "PaintBanner", ItemBuyButton.ItemType.paint);
        g.wheels = List("Wheels", canvas, "WheelBanner", ItemBuyButton.ItemType.wheel);
        g.borads = List("Boards", canvas, "BoardBanner", ItemBuyButton.ItemType.board);
        // The board list is never filled by the Garage: its one row is set up here.
        ItemBuyButton board = g.borads.copyobj.GetComponent<ItemBuyButton>();
        // The row's data is read from the GDE data dictionary under key "board1", and its lock
        // image is hidden. Clearing copyobj afterwards leaves the row object itself under the
        // plane as the list's one entry.
        GameDataEditor.GDEDataManager.DataDictionary.TryGetCustom("board1", out board.data);
        board.carlock.gameObject.SetActive(false);
        g.borads.copyobj = null;
        Press("PaintButton", canvas, g.PaintClick).gameObject.AddComponent<Image>();
        Press("WheelButton", canvas, g.WheelClick).gameObject.AddComponent<Image>();
        Press("BoardButton", canvas, g.BoardClick).gameObject.AddComponent<Image>();
        Press("Back", canvas, g.OnBack);
        g.daily = Ui("Daily", canvas).gameObject;
        // DailyBonusCtrl is added to the Daily object, and its OnGet answers the Get button. The
        // whole panel then starts inactive.
        Press("Get", g.daily.transform, g.daily.AddComponent<DailyBonusCtrl>().OnGet);
        g.daily.SetActive(false);
        CoinsDisplay(canvas);

        // The turntable is both its own target plane and its own line-cast object. Its box
        // collider is 4 × 1 × 4, its rotation speed is 20 and its side distance is 6.
        GarageRotationPlane turntable = Add<GarageRotationPlane>("Turntable");
        turntable.targetPlane = turntable.targetLineCastObject = turntable.transform;
        turntable.gameObject.AddComponent<Collider>().size = new Vector3(4, 1, 4);
        turntable.planeRotationSpeed = 20;
        turntable.sideDistance = 6;
        turntable.garageCameraTransform = Add<Camera>("GarageCamera").transform;
        turntable.garageCameraTransform.position = new Vector3(0, 0, -10);
        // BusSpace is a child of the turntable, so anything placed under it moves and turns with
        // the turntable.
        g.busSpace = Obj("BusSpace", turntable.transform).transform;
    }

    /// <summary>
    /// Returns the slider and hands back its "Fill" child image through out, because the caller
    /// stores both.
    /// </summary>
    static Slider Bar(string name, Transform parent, out Image fill)
    {
        Slider bar = Add<Slider>(name, parent);
        fill = Add<Image>("Fill", bar.transform);
        return bar;
    }

    /// <summary>An item list in its banner, with the row template (copyobj) under its plane.</summary>
    static ItemListCtrl List(string name, Transform parent, string tweenName, ItemBuyButton.ItemType type)
    {
        // The ItemListCtrl shares the tween panel's object, so the list starts hidden at scale 0.
        // Its plane is a RectTransform child that holds the row template.
        ItemListCtrl list = Panel(name, parent, tweenName).gameObject.AddComponent<ItemListCtrl>();
        list.plane = Ui("Plane", list.transform);
        Button rowButton = Add<Button>(name + "Item", list.plane);
        ItemBuyButton row = rowButton.gameObject.AddComponent<ItemBuyButton>();
        // The row's click goes to the row's own OnClick, and type tells it whether it is a paint,
        // a wheel or a board.
        UnityEventTools.AddPersistentListener(rowButton.onClick, row.OnClick);
        row.type = type;
        // The field named button holds the row's Image, not a Button.
        row.button = row.gameObject.AddComponent<Image>();
        row.paintColor = Add<Image>("Color", row.transform);
        row.carlock = Add<Image>("Lock", row.transform);
        // The price label is a child of the lock image, so hiding the lock also hides the price.
        row.needmoney = Label("Price", row.carlock.transform);
        row.selectedFrame = new[] { Add<Image>("Selected", row.transform) };
        row.unSelectFrame = new[] { Add<Image>("Frame", row.transform) };
        list.copyobj = row.gameObject;
        return list;
    }
}

/*
 * Drives one purchasable item tile (wheel, paint or board). LoadData stores the item record and
 * draws the tile as locked or unlocked. OnClick posts a change notification for an unlocked item,
 * or starts a reward ad for a locked one. Both a completed reward ad and a covered cash purchase
 * in BuyYes go through UnlockSuccess, which marks the record unlocked, redraws the tile and posts
 * the notification. LoadData must run before OnClick, since the click reads data.
 */
using UnityEngine;
using GameDataEditor;
using GameDataEditor.Demo;
using UnitySampleAssets.CrossPlatformInput;
using UnityEngine.UI;

public class ItemBuyButton : SDKComponent
{
	public enum ItemType
	{
		wheel = 0,
		paint =1,
		board = 2
	}
		public Image paintColor;
		public Image button;
		public Color lockButtonColor = new Color(0.5f,0.5f,0.5f,1f);
		public Color unlockButtonColor = Color.white;
		
		public Image carlock;
		public Text needmoney;
		
		public GDEItemData data;
		public ItemType type;
		
		public Image[] selectedFrame;
		public Image[] unSelectFrame;
		
	// Use this for initialization
		void Start ()
	{
		
	}
	
	/// <summary>
	/// Shows the selected frames and hides the unselected ones, or the reverse.
	/// ItemListCtrl.FreshSelect calls this on every tile in its list.
	/// </summary>
	public void ToggleSelectFlag(bool isSelected)
	{
		for(int i =0 ;i< selectedFrame.Length;i++)
		{
			selectedFrame[i].enabled = isSelected;
		}
		for(int i =0 ;i< unSelectFrame.Length;i++)
		{
			unSelectFrame[i].enabled = !isSelected;
		}
	}
	
	public void LoadData(GDEItemData ndata)
	{
		data = ndata;
		if(data.isunlcok)
		{
			SetUnLock();
		}else{
			SetLock();
		}
	}
	
	public void OnClick()
	{
		MasterAudio.PlaySound("Menu_Click01");
		if(data.isunlcok)
		{
			ChangeData();
		}else{
			WatchAdToUnlock();
		}
	}

		
	private void ChangeData()
	{
			
		// Only one of these checks can match for a given type, and the notification carries this
		// button as its sender.
		if(type == ItemType.paint)
			NotificationCenter.DefaultCenter.PostNotification(this,"ChangeColor");
		if(type == ItemType.wheel)
			NotificationCenter.DefaultCenter.PostNotification(this,"ChangeWheel");
		if(type == ItemType.board)
			NotificationCenter.DefaultCenter.PostNotification(this,"ChangeBoard");
	}
		
	private void BuyYes()
	{
		// A purchase goes through only when the balance covers the price, e.g. 300 money buying a
		// 250 item leaves 50. Otherwise an info window opens and neither the money nor the item
		// changes.
		if(Main.Sington().GetUserData().money >= data.money)
		{
		Main.Sington().GetUserData().money -= data.money;
			UnlockSuccess();
		}else{
			//现金不足
			InfoWindowsCtrl.AddInfo(this.gameObject,"Not enough cash!\nDo you wanna buy some?","GoShop",false,"");
		}
	}

		
	private void UnlockSuccess()
	{
		// The flag is set before redrawing so that SetUnLock and any later OnClick treat the item
		// as owned.
		data.isunlcok = true;
		SetUnLock();
		ChangeData();
		MasterAudio.PlaySound("Buy");
		
	}

    public void WatchAdToUnlock()
	{
        // If no reward ad is ready, the player sees an info message instead and the item stays
        // locked.
        if (SDKManager.Instance().IsRewardAdReady())
       {
          SDKManager.Instance().WatchRewardAd(this);
       }else {
		OnNoAd();

		}

    } 

    public void OnNoAd()
    {
		
		InfoWindowsCtrl.AddInfo(this.gameObject,InfoWindowsCtrl.notAdCheckInternet,"",true,"");

		} 

		// SDKManager event handling
        // reward ad
        public override void OnRewardAdCompleted()
       {
           UnlockSuccess();

       }  
	private void GoShop()
	{
		ChangeScene.StartChange("Shop",2f);
	}
		
	private void SetLock()
	{
		// Locked tiles are dimmed to half brightness with alpha forced back to 1, e.g. paint (1,
		// 0.4, 0.2) shows as (0.5, 0.2, 0.1). Wheel and board tiles are dimmed from white instead.
		Color c = data.paintcolor * 0.5f;
		c.a = 1;
		if(type == ItemType.paint)
			paintColor.color = c;
		if(type == ItemType.wheel)
		{
			c = Color.white * 0.5f;
			c.a =1;
			paintColor.color = c;
			paintColor.sprite = Resources.Load<Sprite>("Icon/"+data.icon);
			paintColor.SetNativeSize();
		}
		if(type == ItemType.board)
		{
			c = Color.white * 0.5f;
			c.a =1;
			paintColor.color = c;
			paintColor.SetNativeSize();
		}
		button.color = lockButtonColor;
		carlock.gameObject.SetActive(true);
		// Shows the price on the locked tile.
		needmoney.text ="" + data.money;
		for(int i =0 ;i< unSelectFrame.Length;i++)
		{
			unSelectFrame[i].enabled = false;
		}
		
	}
		
	private void SetUnLock()
	{
		
		// Unlocked paint shows its full color. Wheel and board then switch to a white tint over
		// their sprite, and board uses the fixed Icon/Installed sprite.
		paintColor.color = data.paintcolor;
		if(type == ItemType.wheel)
		{
			paintColor.sprite = Resources.Load<Sprite>("Icon/"+data.icon);
			paintColor.SetNativeSize();
			paintColor.color = Color.white;
		}

		button.color = unlockButtonColor;
		if(type == ItemType.board)
		{
			paintColor.sprite = Resources.Load<Sprite>("Icon/Installed");
			paintColor.SetNativeSize();
			paintColor.color = Color.white;
		}

		carlock.gameObject.SetActive(false);
		for(int i =0 ;i< unSelectFrame.Length;i++)
		{
			unSelectFrame[i].enabled = true;
		}
		
	}
}

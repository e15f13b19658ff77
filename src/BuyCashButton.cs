/*
 * Sells a coin pack: `ClickBuy` bills `key` through `SDKManager`, which calls `BuySucceeded` back
 * to add `AddCoin` to the user's money and, when `removeAd` is set, stop interstitial ads.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyCashButton : SDKComponent {
    public string key;         
    public int AddCoin;
    public float price;
    public bool removeAd;
    public Text coinText;
    public Text priceText;
    public string priceTextHead = "$";

    void Start () {
	
	}
	
	[ContextMenu("FillInfo")]
	public void FillInfo(){
        coinText.text = AddCoin.ToString();
        priceText.text = priceTextHead  + price.ToString("f2");
	}
	
	public void ClickBuy(){
		SDKManager.Instance().BillItem(this,key);
	}
	
	public override void BuySucceeded(){
        Main.Sington().GetUserData().money+=(AddCoin);
		Debug.Log("BuyOK");
		if(removeAd){
			SDKManager.Instance().CloseAdMobeInterstitialAllTheTime();
		}
	}
}

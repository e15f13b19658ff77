/*
 * Buys the garage's currently shown car by billing its `buyItNowKey`. On success it unlocks that
 * car, applies the garage's ad-removal and equipment-unlock options, and refreshes the page.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyItNow : SDKComponent {

    public Garage garageControl;

    public void OnPurchaseMoto()
    {
        Debug.Log(garageControl.GetNowCar().buyItNowKey);
        SDKManager.Instance().BillItem(this, garageControl.GetNowCar().buyItNowKey);
    }

    public override void BuySucceeded()
    {
        garageControl.GetNowCar().isunlcok = true;
        if(garageControl.removeAdWithPurchaseMoto)
        {
            SDKManager.Instance().CloseAdMobeInterstitialAllTheTime();
        }

        if(garageControl.unlockAllEquipmentWithPurchaseMoto)
        {
            garageControl.UnlockNowCarAllEquipment();
        }

        garageControl.FreashPage();
    }
}

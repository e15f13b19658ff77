using UnityEngine;
using System.Collections;

/// <summary>
/// Mounts or dismounts the player on car: V rides while someone is in its trigger zone, C gets off, each behind a one-second fade.
/// </summary>
public class GoUpTriger : MonoBehaviour
{
    public GameObject car;
    public bool havePeople;

    void Start()
    {
    }

    void Update()
    {
        if (havePeople && Input.GetKeyDown(KeyCode.V))
        {
            // The fade calls DoRide by name on this object, so renaming the method breaks it.
            FadeEffect.DoFade(1f, gameObject, "DoRide", 0);
            MasterAudio.PlaySound("Ride", 1f, null, 0, null, false, false);
        }
        if (Input.GetKeyDown(KeyCode.C))
        {
            FadeEffect.DoFade(1f, gameObject, "DoUnRide", 0);
            MasterAudio.PlaySound("Ride", 1f, null, 0, null, false, false);
        }
    }

    void DoUnRide()
    {
        Hashtable tb = new Hashtable();
        tb.Add("RideCar", this);
        // Control of the car is switched off before others are told about the dismount.
        car.GetComponent<VehicleController> ().isCanUse = false;
        NotificationCenter.DefaultCenter.PostNotification(this, "UnRideCar", tb);
    }


    void DoRide()
    {
        // Control of the car is switched on before the ride notification is posted.
        car.GetComponent<VehicleController> ().isCanUse = true;
        Hashtable tb = new Hashtable();
        tb.Add("RideCar", this);
        NotificationCenter.DefaultCenter.PostNotification(this, "RideCar", tb);
    }

    void OnTriggerEnter(Collider other)
    {
        // Any collider counts; havePeople is cleared when any one leaves, even if others remain.
        havePeople = true;
    }

    void OnTriggerExit(Collider other)
    {
        havePeople = false;
    }
}

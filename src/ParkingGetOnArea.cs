/*
 * Marks the pick-up area and holds its waiting passenger. ParkngIn posts "MotorBikeGetInAreaPark"
 * with this area as sender.
 */
using UnityEngine;

public class ParkingGetOnArea : MonoBehaviour
{
    public Passager currentPasssager;
    public Transform passagerTargetTransform;

    public void ParkngIn()
    {
        NotificationCenter.DefaultCenter.PostNotification(this, "MotorBikeGetInAreaPark");
    }
}

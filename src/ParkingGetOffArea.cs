/*
 * Marks the drop-off area. ParkngIn posts "MotorBikeGetOffAreaPark" with this area as sender.
 */
using UnityEngine;

public class ParkingGetOffArea : MonoBehaviour
{
    public Transform passagerTargetTransform;

    public void ParkngIn()
    {
        NotificationCenter.DefaultCenter.PostNotification(this, "MotorBikeGetOffAreaPark");
    }
}

using UnityEngine;

/// <summary>
/// On the motorcycle: hitting something solid other than the ground faster than crashSpeed (km/h) is a crash,
/// posted as "OutSide".
/// </summary>
public class MotorCrash : MonoBehaviour
{
    public float crashSpeed = 30;

    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.layer != LayerMask.NameToLayer("Ground") && collision.relativeVelocity.magnitude * 3.6f > crashSpeed)
        {
            NotificationCenter.DefaultCenter.PostNotification(this, "OutSide");
        }
    }
}

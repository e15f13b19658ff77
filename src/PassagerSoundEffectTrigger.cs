using UnityEngine;

public class PassagerSoundEffectTrigger : MonoBehaviour
{
    public Passager passager;

    // The motorcycle comes near: the rule has the passenger face its rider.
    void OnTriggerEnter(Collider other)
    {
        if (!other.isTrigger && other.transform.root.tag == "Player")
        {
            NotificationCenter.DefaultCenter.PostNotification(this, "SetPassagerDirection");
        }
    }

    public void SetFaceToMotorDriver(MotorDriverAnimator driver)
    {
        Vector3 direction = driver.transform.position - passager.transform.position;
        direction.y = 0;
        passager.transform.forward = direction;
    }
}

using UnityEngine;

public class PassagerSoundEffectTrigger : MonoBehaviour
{
    public void SetFaceToMotorDriver(MotorDriverAnimator driver)
    {
    }
}

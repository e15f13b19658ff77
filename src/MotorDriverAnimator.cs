using UnityEngine;

public class MotorDriverAnimator : MonoBehaviour
{
    public Passager currentPassager;
    // [0] right side, [1] left side; each path's children are the points of the walk.
    public Transform[] passagerGetOnPath;
    public Transform[] passagerGetOffPath;
    public Transform passagerTargetTransform;

    public void SetPassagerIkControlWeight(float weight)
    {
    }

    public void ToggleWheelSkidAnyway(bool skid)
    {
    }
}

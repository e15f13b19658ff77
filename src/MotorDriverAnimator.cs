using UnityEngine;

public class MotorDriverAnimator : MonoBehaviour
{
    public Passager currentPassager;
    // [0] left side, [1] right side; each path's children are the points of the walk.
    public Transform[] passagerGetOnPath;
    public Transform[] passagerGetOffPath;
    public Transform passagerTargetTransform;
    // No IK or wheel effects here: each keeps the state it was told.
    public float passagerIkControlWeight;
    public bool wheelSkidAnyway;

    public void SetPassagerIkControlWeight(float weight)
    {
        passagerIkControlWeight = weight;
    }

    public void ToggleWheelSkidAnyway(bool skid)
    {
        wheelSkidAnyway = skid;
    }
}

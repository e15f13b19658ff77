using UnityEngine;

public class Passager : MonoBehaviour
{
    public bool isGettingOn;
    public bool isGettingOff;
    public GameObject getOnParkingArea;

    public void BeginGetOn(Transform path)
    {
    }

    public void BeginGetOff(Transform path, Transform target)
    {
    }

    public void SkipWalkOn()
    {
    }

    public void SkipWalkOff()
    {
    }

    public void SetToWalkOnTargetPosition()
    {
    }

    public void SetToWalkOffTargetPosition()
    {
    }
}

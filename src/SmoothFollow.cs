using UnityEngine;

public class SmoothFollow : MonoBehaviour
{
    public Transform target;
    public string cameraName;

    public void ChangeCameraByName(string name)
    {
        cameraName = name;
    }

    public void UpdateCamera(bool rightNow)
    {
    }
}

using UnityEngine;
using System;

/// <summary>
/// Follows target at the camera set-up named cameraName: cameraPositions[i] is where the set-up cameraNames[i]
/// sits, in metres right, up and forward of the target along its heading; the camera looks at the target.
/// </summary>
public class SmoothFollow : MonoBehaviour
{
    public Transform target;
    public string cameraName;
    public string[] cameraNames;
    public Vector3[] cameraPositions;
    public float damping = 3;

    public void ChangeCameraByName(string name)
    {
        cameraName = name;
    }

    void LateUpdate()
    {
        // The orbit of the rotation camera is set by its angle, so it is not smoothed.
        UpdateCamera(cameraName == "RotationCamera");
    }

    public void UpdateCamera(bool rightNow)
    {
        int i = Array.IndexOf(cameraNames, cameraName);
        if (target == null || i < 0)
        {
            return;
        }
        float angle = target.eulerAngles.y;
        if (cameraName == "RotationCamera")
        {
            angle += GetComponent<FollowCameraRotation>().currentAngleOffset;
        }
        Vector3 position = target.position + Quaternion.Euler(0, angle, 0) * cameraPositions[i];
        transform.position = rightNow ? position : Vector3.Lerp(transform.position, position, damping * Time.deltaTime);
        transform.forward = target.position - transform.position;
    }
}

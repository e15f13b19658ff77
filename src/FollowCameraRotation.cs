using UnityEngine;

/// <summary>
/// On the follow camera: while its camera is "RotationCamera" it turns around the target by rotationSpeed degrees a
/// second (on unscaled time when rotationIgnoreTimeScale). targetCamera sits under normalTargetCameraParent except
/// in the first-person view.
/// </summary>
public class FollowCameraRotation : MonoBehaviour
{
    public float rotationSpeed;
    public bool rotationIgnoreTimeScale;
    public float currentAngleOffset;
    public Camera targetCamera;
    public Transform normalTargetCameraParent;

    void Update()
    {
        if (GetComponent<SmoothFollow>().cameraName == "RotationCamera")
        {
            currentAngleOffset += rotationSpeed * (rotationIgnoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime);
        }
    }
}

using UnityEngine;

public class FollowCameraRotation : MonoBehaviour
{
    public float rotationSpeed;
    public bool rotationIgnoreTimeScale;
    public float currentAngleOffset;
    public Camera targetCamera;
    public Transform normalTargetCameraParent;
}

using UnityEngine;

/// <summary>
/// The first-person mount at the rider's eyes (currentTransform): enabled in the first-person view, it keeps the
/// view along the motorcycle's heading, level with the ground.
/// </summary>
public class MotorDriverFirstView : MonoBehaviour
{
    public Transform currentTransform;

    void LateUpdate()
    {
        FreshRotation();
    }

    public void FreshRotation()
    {
        Vector3 forward = transform.forward;
        forward.y = 0;
        currentTransform.rotation = Quaternion.LookRotation(forward);
    }
}

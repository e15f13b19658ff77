using UnityEngine;

public class MotorDriverFirstView : MonoBehaviour
{
    public Transform currentTransform;

    public void FreshRotation()
    {
    }
}

using UnityEngine;

public class SpeedInfo : MonoBehaviour
{
    public void SetSpeed(float speed)
    {
    }
}

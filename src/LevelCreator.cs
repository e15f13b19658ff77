using UnityEngine;

public class LevelCreator : MonoBehaviour
{
    public int missionCount;
    public GameObject startPoint;
    public GameObject finalPoint;

    public void MotorBikeEndGetOn(ParkingGetOnArea area)
    {
    }

    public void MotorBikeEndGetOff()
    {
    }
}

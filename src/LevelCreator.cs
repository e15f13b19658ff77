using UnityEngine;

public class LevelCreator : MonoBehaviour
{
    public int missionCount;
    public GameObject startPoint;
    public GameObject finalPoint;

    void Start()
    {
        // The level's opening lasts a second; then the rider gets control.
        Invoke("StartOver", 1);
    }

    void StartOver()
    {
        NotificationCenter.DefaultCenter.PostNotification(this, "BusPeopleGoInOver");
    }

    public void MotorBikeEndGetOn(ParkingGetOnArea area)
    {
    }

    public void MotorBikeEndGetOff()
    {
    }
}

using UnityEngine;
using System.Collections.Generic;

public class LevelCreator : MonoBehaviour
{
    public int missionCount;
    public GameObject startPoint;
    public GameObject finalPoint;

    int madeMissions;
    MotorMissionPoint lastPoint;
    GameObject getOffArea;

    void Start()
    {
        // The level's opening lasts a second; then the rider gets control.
        Invoke("StartOver", 1);
    }

    void StartOver()
    {
        NotificationCenter.DefaultCenter.PostNotification(this, "BusPeopleGoInOver");
    }

    // The passenger is on: its get-on area ends and the drop-off is made.
    public void MotorBikeEndGetOn(ParkingGetOnArea area)
    {
        if (area == null)
        {
            return;
        }
        Destroy(area.gameObject);
        getOffArea = MakeArea(LevelMap.GetInstance().motorGetOffAreaPrefab);
    }

    // The passenger is off: the drop-off ends and, while missions remain, the next pick-up is made.
    public void MotorBikeEndGetOff()
    {
        Destroy(getOffArea);
        if (madeMissions < missionCount)
        {
            madeMissions++;
            MakeArea(LevelMap.GetInstance().motorGetOnAreaPrefab);
        }
    }

    // At a mission point other than the last one used.
    GameObject MakeArea(GameObject prefab)
    {
        LevelMap map = LevelMap.GetInstance();
        List<MotorMissionPoint> points = map.GetAvailableMotorMissionPointList(map.motorMissionPointList, lastPoint ? lastPoint.transform : null);
        lastPoint = points[Random.Range(0, points.Count)];
        GameObject area = Instantiate(prefab, map.MissionPointPositionToParkAreaPosition(lastPoint), lastPoint.transform.rotation);
        area.SetActive(true);
        NotificationCenter.DefaultCenter.PostNotification(this, "LevelParkingAreaMade");
        return area;
    }
}

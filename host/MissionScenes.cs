// The missions of a level: LevelMap with its mission points and its get-on and get-off area templates (parking
// areas; the get-on one with its waiting passenger), the garage at the final point (door and skid zone); and the
// "ParkInfo" bar.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static GameObject ParkInfoBar()
    {
        ParkInfo info = Ui("ParkInfo").gameObject.AddComponent<ParkInfo>();
        info.bar = Add<Image>("Bar", info.transform);
        info.bar.fillAmount = 0;
        return info.gameObject;
    }

    /// <summary>Level n's n + 1 missions at four mission points, and the garage at its final point.</summary>
    static LevelCreator Missions(LevelCreator level, int n)
    {
        level.missionCount = n + 1;
        LevelMap map = Add<LevelMap>("LevelMap", level.transform);
        map.root = map.transform;
        map.parentKeyStr = "LevelMap";
        for (int i = 0; i < 4; i++)
        {
            Transform point = Point("MissionPoint" + i, map.transform, new Vector3(20 * n + 30 * i - 45, 0, 60));
            point.gameObject.AddComponent<MotorMissionPoint>();
            Point("ParkSide", point, new Vector3(3, 0, 0));
        }
        map.GetPointList();
        ParkArea on = ParkingArea("GetOnArea", map.transform), off = ParkingArea("GetOffArea", map.transform);
        ParkingGetOnArea getOn = on.gameObject.AddComponent<ParkingGetOnArea>();
        getOn.passagerTargetTransform = on.transform.Find("PassagerTarget");
        getOn.currentPasssager = Point("Passager", on.transform, getOn.passagerTargetTransform.localPosition).gameObject.AddComponent<Passager>();
        Trigger<PassagerSoundEffectTrigger>("SoundTrigger", on.transform, getOn.passagerTargetTransform.localPosition, new Vector3(12, 4, 12))
            .passager = getOn.currentPasssager;
        off.gameObject.AddComponent<ParkingGetOffArea>().passagerTargetTransform = off.transform.Find("PassagerTarget");
        map.motorGetOnAreaPrefab = on.gameObject;
        map.motorGetOffAreaPrefab = off.gameObject;
        on.gameObject.SetActive(false);
        off.gameObject.SetActive(false);

        // The garage: its door's up is the way in; the door rolls up when open.
        Transform garage = Point("Garage", level.transform, level.finalPoint.transform.localPosition);
        DoorTrigger door = Trigger<DoorTrigger>("GarageDoor", garage, Vector3.zero, new Vector3(10, 4, 30));
        door.transform.localEulerAngles = new Vector3(90, 0, 0);
        door.targetLayerName = "Vehicle";
        UITween rolling = Add<UITween>("Door", garage);
        rolling.showPosition = new Vector3(0, 4, 0);
        door.showTweens = door.hideTweens = new[] { rolling };
        MotorSkidPosition skid = Trigger<MotorSkidPosition>("SkidZone", garage, Vector3.zero, new Vector3(6, 4, 1));
        skid.targetDoorTrigger = door;
        skid.targetTransformPosition = Point("SkidTarget", garage, new Vector3(0, 0, -4));
        return level;
    }

    /// <summary>A parking area: the centre trigger inside four side triggers, and the passenger's spot beside it.</summary>
    static ParkArea ParkingArea(string name, Transform parent)
    {
        ParkArea area = Add<ParkArea>(name, parent);
        area.busParkingArea = false;
        area.center = Trigger<ParkTriger>("Center", area.transform, Vector3.zero, new Vector3(3, 2, 4));
        area.Sides = new ParkTriger[4];
        for (int i = 0; i < 4; i++)
        {
            float side = 1 - 2 * (i % 2);
            area.Sides[i] = i < 2 ? Trigger<ParkTriger>("Side" + i, area.transform, new Vector3(2.3f * side, 0, 0), new Vector3(0.6f, 2, 6.6f))
                : Trigger<ParkTriger>("Side" + i, area.transform, new Vector3(0, 0, 3 * side), new Vector3(5.2f, 2, 0.6f));
        }
        Point("PassagerTarget", area.transform, new Vector3(4, 0, 0));
        return area;
    }

    static T Trigger<T>(string name, Transform parent, Vector3 localPosition, Vector3 size) where T : Component
    {
        Collider box = Point(name, parent, localPosition).gameObject.AddComponent<Collider>();
        box.isTrigger = true;
        box.size = size;
        return box.gameObject.AddComponent<T>();
    }
}

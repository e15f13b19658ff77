// The game scene's world: the ground, a road of Curvy splines with its AI cars, the mini-map, dancing bystanders, a
// rideable vehicle, the decorations and the city check (which adds the InitCity scene).
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// Builds the ground, mini-map, road loop, AI cars, bystanders, jeep and decorations. The
    /// mini-map goes on the given canvas, and everything else is a root object.
    /// </summary>
    static void World(Transform canvas)
    {
        // The ground is 1000 × 1000 and one unit thick. With its centre at −0.5, its top face is
        // at y = 0. It is on the Ground layer, which the AI cars' groundLayer mask selects.
        Collider ground = Add<Collider>("Ground");
        ground.gameObject.layer = LayerMask.NameToLayer("Ground");
        ground.center = new Vector3(0, -0.5f, 0);
        ground.size = new Vector3(1000, 1, 1000);
        Add<CitySceneCheck>("CitySceneCheck");

        // The mini-map follows the player and starts with no points. Map is a child of Center, so
        // moving the centre moves the map.
        MiniMap mini = Ui("MiniMap", canvas).gameObject.AddComponent<MiniMap>();
        mini.points = new List<MiniMapPoint>();
        mini.followPlayer = true;
        mini.center = Ui("Center", mini.transform);
        mini.map = Ui("Map", mini.center);
        // The four limits sit 50 up, 50 down, 50 left and 50 right of the mini-map's anchor.
        Vector2[] edges = { new Vector2(0, 50), new Vector2(0, -50), new Vector2(-50, 0), new Vector2(50, 0) };
        mini.limits = new RectTransform[4];
        for (int i = 0; i < 4; i++) (mini.limits[i] = Ui("Limit" + i, mini.transform)).anchoredPosition = edges[i];
        // Two blocks at x = −80 and −40, z = 30, each carry a mini-map sprite.
        foreach (int x in new[] { -80, -40 }) Point("Block" + x, null, new Vector3(x, 0, 30)).gameObject.AddComponent<MiniMapKuai>().mapSprite = Art("Block");

        // A loop of two splines, under the editor's spline selector; each one's end goes on to the other.
        CurvySplineSelector selector = Add<CurvySplineSelector>("Road");
        Transform road = selector.root = selector.transform;
        selector.parentKeyStr = "Road";
        // Spline i takes corners 2i, 2i+1 and 2i+2 (mod 4). Spline 0 gets corners 0, 1, 2 and
        // spline 1 gets 2, 3, 0, so each ends where the other starts.
        Vector3[] corners = { new Vector3(-100, 0, 0), new Vector3(-100, 0, 60), new Vector3(-60, 0, 60), new Vector3(-60, 0, 0) };
        var splines = new CurvySpline[2];
        for (int i = 0; i < 2; i++)
        {
            splines[i] = Add<CurvySpline>("Road" + i, road);
            for (int k = 0; k < 3; k++) Point("CP" + k, splines[i].transform, corners[(2 * i + k) % 4]).gameObject.AddComponent<CurvySplineSegment>();
        }
        splines[0].gameObject.AddComponent<CurvySplineCustom>().Reset();
        for (int i = 0; i < 2; i++)
        {
            // The last visible control point of each spline names the other spline as its next
            // path, which closes the loop.
            splines[i].LastVisibleControlPoint.gameObject.AddComponent<TrafficPointInfo>().nextPaths = new[] { splines[1 - i] };
            AICar car = Add<AICar>("AICar" + i);
            car.gameObject.layer = LayerMask.NameToLayer("Vehicle");
            car.gameObject.AddComponent<Rigidbody>().drag = 5;
            Collider body = car.gameObject.AddComponent<Collider>();
            body.center = new Vector3(0, 0.8f, 0);
            body.size = new Vector3(2, 1.4f, 2);
            car.path = splines[i];
            // Each car starts at 0.8 along its own spline.
            car.nowTF = 0.8f;
            car.groundLayer = LayerMask.GetMask("Ground");
            car.carModel = Obj("Model", car.transform);
            car.wheels = new Transform[0];
            // The front sensor stops the car at anything solid ahead.
            Collider sensor = Point("Sensor", car.carModel.transform, new Vector3(0, 0.8f, 2.5f)).gameObject.AddComponent<Collider>();
            sensor.isTrigger = true;
            sensor.size = new Vector3(1.5f, 1, 2);
            car.gameObject.AddComponent<MiniMapPoint>();
        }

        // The bystanders' way off: along the street, then uphill.
        Transform[] walk = { Point("Walk0", null, new Vector3(-32, 0, 13)), Point("Walk1", null, new Vector3(-29, 0, 13)), Point("Walk2", null, new Vector3(-29, 0, 16)) };
        // The two dancers stand at x = −30 and −28, z = 10, and share the same walk array.
        for (int i = 0; i < 2; i++)
            Point("Dancer" + i, null, new Vector3(-30 + 2 * i, 0, 10)).gameObject.AddComponent<Animator>().gameObject.AddComponent<DancePeople>().walkPoints = walk;
        GameObject jeep = Point("Jeep", null, new Vector3(-30, 0, -20)).gameObject;
        jeep.AddComponent<VehicleController>();
        jeep.AddComponent<MiniMapPoint>();
        // The 6 × 3 × 6 trigger around the jeep holds a GoUpTriger whose car is the jeep.
        Collider zone = Add<Collider>("GetOn", jeep.transform);
        zone.isTrigger = true;
        zone.size = new Vector3(6, 3, 6);
        zone.gameObject.AddComponent<GoUpTriger>().car = jeep;

        Add<Renderer>("ColorDoor").gameObject.AddComponent<ColorDoor>();
        Add<Light>("Disco").gameObject.AddComponent<LightChange>();
        Add<Renderer>("Pai").gameObject.AddComponent<Pai>();
        // The lamp's light is a Projector child of the lamp.
        LampCull lamp = Add<Renderer>("Lamp").gameObject.AddComponent<LampCull>();
        lamp.light = Add<Projector>("LampLight", lamp.transform);
    }
}

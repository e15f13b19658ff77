using UnityEngine;

/// <summary>
/// Runs the level's AI cars: a car far from the player drives on as a ghost and comes back where its ghost is
/// when the player is near again.
/// </summary>
public class TrafficCtrlCenter : MonoBehaviour
{
    public Transform playerTarget;
    const float ghostDistance = 60;
    // A car coming back is placed two 3 m steps on along its road: a real car turns ghost only beyond this much more.
    const float returnMargin = 10;
    AICar[] cars;

    void Start()
    {
        cars = FindObjectsOfType<AICar>();
    }

    void Update()
    {
        if (playerTarget == null)
        {
            return;
        }
        foreach (AICar car in cars)
        {
            bool far = Vector3.Distance(car.NowPosition(), playerTarget.position) > ghostDistance + (car.isGhost ? 0 : returnMargin);
            if (far != car.isGhost)
            {
                car.SetGhost(far);
            }
            if (car.isGhost)
            {
                car.GhostMove();
            }
        }
    }
}

using UnityEngine;

public class TrafficPointInfo : MonoBehaviour
{
    public CurvySpline GetNextPath()
    {
        return null;
    }
}

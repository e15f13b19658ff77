using UnityEngine;

public class TrafficPointInfo : MonoBehaviour
{
    public CurvySpline[] nextPaths;

    // One of the splines that go on from this end point.
    public CurvySpline GetNextPath()
    {
        return nextPaths[Random.Range(0, nextPaths.Length)];
    }
}

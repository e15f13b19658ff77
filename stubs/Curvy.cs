// Stand-in for the Curvy spline package (outside code): a polyline through the child control points, walked by TF (0..1) and by distance.
using System.Collections.Generic;
using UnityEngine;

public enum CurvyClamping { Clamp, Loop, PingPong }

public enum CurvyInterpolation { Linear }

// A control point: the spline's child object.
public class CurvySplineSegment : MonoBehaviour
{
    public Vector3 Position => transform.position;
}

// TF runs 0..1 in proportion to the length along the polyline; points are read fresh on each call.
public class CurvySpline : MonoBehaviour
{
    public List<CurvySplineSegment> ControlPoints
    {
        get
        {
            List<CurvySplineSegment> l = new List<CurvySplineSegment>();
            for (int i = 0; i < transform.childCount; i++)
            {
                CurvySplineSegment s = transform.GetChild(i).GetComponent<CurvySplineSegment>();
                if (s != null) l.Add(s);
            }
            return l;
        }
    }

    public bool IsInitialized => ControlPoints.Count > 1;

    public CurvySplineSegment LastVisibleControlPoint
    {
        get { List<CurvySplineSegment> c = ControlPoints; return c.Count > 0 ? c[c.Count - 1] : null; }
    }

    public float Length
    {
        get
        {
            List<CurvySplineSegment> c = ControlPoints;
            float d = 0;
            for (int i = 1; i < c.Count; i++) d += Vector3.Distance(c[i - 1].Position, c[i].Position);
            return d;
        }
    }

    public float TFToDistance(float tf) => Mathf.Clamp01(tf) * Length;

    public float DistanceToTF(float distance)
    {
        float l = Length;
        return l > 0 ? Mathf.Clamp01(distance / l) : 0;
    }

    // Position at tf and the direction of the line there.
    void Eval(float tf, out Vector3 pos, out Vector3 dir)
    {
        List<CurvySplineSegment> c = ControlPoints;
        pos = c.Count > 0 ? c[0].Position : transform.position;
        dir = Vector3.zero;
        float d = TFToDistance(tf);
        for (int i = 1; i < c.Count; i++)
        {
            Vector3 a = c[i - 1].Position, b = c[i].Position;
            float s = Vector3.Distance(a, b);
            dir = b - a;
            pos = s > 0 ? Vector3.Lerp(a, b, d / s) : b;
            if (d <= s) return;
            d -= s;
        }
    }

    public Vector3 Interpolate(float tf)
    {
        Eval(tf, out Vector3 p, out Vector3 d);
        return p;
    }

    public Quaternion GetOrientationFast(float tf)
    {
        Eval(tf, out Vector3 p, out Vector3 d);
        return d.sqrMagnitude == 0 ? Quaternion.identity : Quaternion.LookRotation(d);
    }

    // Moves tf by tfAmount in direction dir (1 or -1): Clamp stops at the ends, Loop wraps, PingPong turns back.
    public Vector3 MoveFast(ref float tf, ref int direction, float tfAmount, CurvyClamping clamping)
    {
        tf += tfAmount * direction;
        if (clamping == CurvyClamping.Loop && (tf < 0 || tf > 1)) tf -= (float)System.Math.Floor(tf);
        else if (clamping == CurvyClamping.PingPong && (tf < 0 || tf > 1))
        {
            tf = tf < 0 ? -tf : 2 - tf;
            direction = -direction;
        }
        tf = Mathf.Clamp01(tf);
        return Interpolate(tf);
    }

    public Vector3 MoveByLengthFast(ref float tf, ref int direction, float distance, CurvyClamping clamping)
    {
        float l = Length;
        return MoveFast(ref tf, ref direction, l > 0 ? distance / l : 0, clamping);
    }

    public Vector3 MoveBy(ref float tf, ref int direction, float distance, CurvyClamping clamping) =>
        MoveByLengthFast(ref tf, ref direction, distance, clamping);
}

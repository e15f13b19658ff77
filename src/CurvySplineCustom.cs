/*
 * Scans the control points of a CurvySpline for the one nearest to paintedPosition. It keeps that
 * point, its distance and its transform in public fields for other code to read.
 */
using UnityEngine;

//******************************************************
//最近道路节点数据类
//******************************************************
[DisallowMultipleComponent]
public class CurvySplineCustom : MonoBehaviour {
	//[绘制参数]	
	public CurvySpline targetCurvySpline;
	public CurvySplineSegment nearstPoint;
	public float minDistance;
	public Vector3 distanceVector3;
    /// <summary>
    /// Until this is set, the default lies far out on the x axis, so every control point is
    /// measured against that distant position.
    /// </summary>
    public Vector3 paintedPosition = new Vector3(-10000000, 0, 0);
	public Transform temptransform;

	public CurvySplineCustom() {

	}

	//Reset
	public void Reset() {
		// Unity calls Reset when the component is added or reset in the editor. It takes the
		// CurvySpline on the same object, which CheckNearestPoint needs to be set.
		targetCurvySpline = this.gameObject.GetComponent<CurvySpline>();
	}

	//计算中心最近点
	public void CheckNearestPoint() {
		// These are reset before the scan, so with no control points nearstPoint stays null and
		// minDistance stays float.MaxValue.
		minDistance = float.MaxValue;
		nearstPoint = null;
		for (int i=0; i < targetCurvySpline.ControlPoints.Count; i++) {
			//距离
			distanceVector3 = targetCurvySpline.ControlPoints[i].Position - paintedPosition;
			//检查最小距离
			if (distanceVector3.magnitude < minDistance) {
				// The strict less-than keeps the first of two equally close points.
				minDistance = distanceVector3.magnitude;
				nearstPoint = targetCurvySpline.ControlPoints[i];
				temptransform = nearstPoint.transform;
            }
		}
	}
}

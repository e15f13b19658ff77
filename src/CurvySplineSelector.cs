/*
 * Collects, from an editor context menu, the CurvySpline components under root whose direct
 * parent's name contains parentKeyStr. The public entry clears childrenSpline and starts a
 * depth-first recursion. The overload walks each child, adds a spline child when its parent's name
 * matches, and descends only into children that carry no spline.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

//***********************************************
//[样条选择按钮]
//***********************************************
public class CurvySplineSelector : MonoBehaviour {
    //[参数]
    public Transform root;
    public string parentKeyStr;
    public List<CurvySpline> childrenSpline = new List<CurvySpline>();
    public List<CurvySpline> cloneSplineList = new List<CurvySpline>();

	public CurvyInterpolation interpolationType;
	    
    //Start方法
	void Start () {
        
    }
    //Update方法
    void Update () {
        
    }

    //[搜索子类样条路线]
    [ContextMenu("SearchChildrenSpline")]
    public void SearchChildrenSpline() {
        // Without a root, nothing is cleared or searched and the list keeps its old contents.
        if (root == null) {
            return;
        }
        //(注:必须由上往下遍历,同级互不影响。由下往上遍历,搜索停止于第一个符合条件的样条,无法获得同级的其他符合条件样条)
        childrenSpline.Clear();
        SearchChildrenSpline(this.root, ref this.childrenSpline);
    }
    //[搜索子类样条路线2]
    public void SearchChildrenSpline(Transform target, ref List<CurvySpline> resultList) {
        for (int i = 0; i < target.childCount; i++) {
            Transform t = target.GetChild(i);
            // A child that holds a spline is not searched further, so splines nested below another
            // spline's object are never collected.
            CurvySpline spline = t.gameObject.GetComponent<CurvySpline>();
            if (spline != null) {
                // The name test is on the parent, not on the spline's own object. For example,
                // with parentKeyStr "Road", a spline under a parent named "RoadA" is kept.
                if (target.name.Contains(parentKeyStr)) {
                    resultList.Add(spline);
                }
            }
            else {
                //递归
                SearchChildrenSpline(t, ref resultList);
            }

        }
    }
}

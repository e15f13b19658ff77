/*
 * Holds the mission-point data for a level and exposes the last awakened instance through a static
 * accessor. The mission point list is filled in one of two ways, both editor context-menu actions.
 * One takes every active MotorMissionPoint under this object. The other runs a depth-first search
 * under root that keeps points whose parent name contains parentKeyStr.
 * GetAvailableMotorMissionPointList filters a list by horizontal distance to a reference
 * transform. MissionPointPositionToParkAreaPosition shifts a point sideways by its first child's
 * local x offset.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

//*****************************************
//各种点的路面地图
//*****************************************
public class LevelMap : MonoBehaviour {
    //[预制点]
    public GameObject carStartPointPrefab;
    public GameObject finalPointPrefab;
    public MotorMissionPoint motorMissionPointPrefab;
    public GameObject motorGetOnAreaPrefab;
    public GameObject motorGetOffAreaPrefab;

    //搜索子物体
    public Transform root;
    public string parentKeyStr;
    //列表
    public List<MotorMissionPoint> motorMissionPointList = new List<MotorMissionPoint>();

	//构造方法
	public LevelMap() {

	}

	//*******************
	//[静态方法/实例对象]
	//*******************
	static LevelMap _Instance = null;
	/// <summary>
	/// This returns null until some instance has run Awake. With several instances, the last one to
	/// wake is returned.
	/// </summary>
	public static LevelMap GetInstance() {
		return _Instance;
	}

	//单例构造
	void Awake() {
		_Instance = this;
	}

	//*******************
	//[内部方法]
	//*******************
	//Start方法
	void Start () {
	
	}

    //***********************
    //[获取列表数据]
    //***********************
    [ContextMenu("GetPointList")]
    public void GetPointList() {
        // The list is replaced rather than appended to, and GetComponentsInChildren by default
        // includes this object and its active descendants.
        motorMissionPointList.Clear();
        List<MotorMissionPoint> childMissionPoints = this.gameObject.GetComponentsInChildren<MotorMissionPoint>().ToList();
        if (childMissionPoints.Count > 0) {
            motorMissionPointList.AddRange(childMissionPoints);
        }
    }
    //[获取列表中距离范围内的任务点]
    public List<MotorMissionPoint> GetAvailableMotorMissionPointList(List<MotorMissionPoint> targetList, Transform targetTransform = null, float maxDistance = float.MaxValue, float minDistance = 0) {
        if (targetList == null || targetList.Count < 1) {
            // Null or empty input gives null rather than an empty list, so callers must check for
            // null.
            return null;
        }
        Vector3 offset = Vector3.zero;
        //获取可用任务点
        List<MotorMissionPoint> availableList = new List<MotorMissionPoint>();
        for (int i=0; i < targetList.Count; i++) {
            //与参考对象的水平距离
            if (targetTransform != null) {
                offset = targetList[i].transform.position - targetTransform.position;
                offset.y = 0;
            }
            // Without a reference transform, every point is kept. With one, both bounds are
            // exclusive: with minDistance 5 and maxDistance 20, a point exactly 5 units away is
            // dropped and one 12 units away is kept.
            if (targetTransform == null || (targetTransform != null && offset.magnitude < maxDistance && offset.magnitude > minDistance)) {
                availableList.Add(targetList[i]);
            }
        }
        return availableList;
    }
    //[搜索子类任务点]
    [ContextMenu("SearchChildrenTrashPointList")]
    public void SearchChildrenTrashPointList() {
        if (root == null) {
            return;
        }
        //(注:必须由上往下遍历,同级互不影响。由下往上遍历,搜索停止于第一个符合条件的任务点,无法获得同级的其他符合条件任务点)
        this.SearchChildrenTrashPointList(this.root, ref this.motorMissionPointList);
    }
    //[搜索子类任务点2]
    public void SearchChildrenTrashPointList(Transform target, ref List<MotorMissionPoint> resultList) {
        for (int i = 0; i < target.childCount; i++) {
            Transform t = target.GetChild(i);
            MotorMissionPoint missionPoint = t.gameObject.GetComponent<MotorMissionPoint>();
            if (missionPoint != null) {
                // The match is on the parent's name, and a child holding a mission point is not
                // searched any deeper.
                if (target.name.Contains(parentKeyStr)) {
                    resultList.Add(missionPoint);
                }
            }
            else {
                //递归
                SearchChildrenTrashPointList(t, ref resultList);
            }

        }
    }
    //***********加/放客位置转换***************
    public Vector3 MissionPointPositionToParkAreaPosition(MotorMissionPoint targetMissionPoint) {
        // The position moves along the point's right axis by its first child's local x, so the
        // point must have at least one child. For example, a local x of 2 gives a position 2 units
        // along the right axis, and -2 gives one on the left.
        return targetMissionPoint.transform.position + targetMissionPoint.transform.right * targetMissionPoint.transform.GetChild(0).localPosition.x;
    }
}

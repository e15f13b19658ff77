/*
 * Spins a turntable each frame and sets a target camera distance from the plane's yaw relative to
 * the camera. The distance is forwardDistance when the two are aligned or opposite and
 * sideDistance at a right angle. When a line from the camera to the target object hits something,
 * the camera is placed that distance back from the hit point.
 */
using UnityEngine;

public class GarageRotationPlane : MonoBehaviour {
    //[参数]
    public Transform targetPlane;
    public float planeRotationSpeed;
    public Transform garageCameraTransform;
    public float forwardDistance = 10;
    public float sideDistance = 10;
    public float currentTargetDistance;
    public float lerpSpeed = 40;
    public float currentAngleOffset;
    public float sidePercentValue;
    //碰撞检测
    public Transform targetLineCastObject;
    public RaycastHit hit;

    //Start方法
    void Start () {
        
    }
    //Update方法
	void Update () {
        //转台旋转
        targetPlane.Rotate(0, planeRotationSpeed * Time.deltaTime, 0, Space.World);
        //当前绕Y轴的角度差值
        this.currentAngleOffset = Mathf.Abs(targetPlane.rotation.eulerAngles.y - garageCameraTransform.rotation.eulerAngles.y);
        // This folds the difference into the range 0 to 180. For example, 250 becomes 70.
        currentAngleOffset = currentAngleOffset - (int)(currentAngleOffset / 180) * 180;
        // The weight is 1 at 90 degrees and 0 at 0 or 180. For example, 70 gives 1 - 20/90, about
        // 0.78.
        this.sidePercentValue = 1 - (Mathf.Abs(this.currentAngleOffset - 90)) / 90;
        currentTargetDistance = Mathf.Lerp(forwardDistance, sideDistance, sidePercentValue);
        //相机防入墙
        if (Physics.Linecast(garageCameraTransform.position, targetLineCastObject.position, out hit)) {
            // lerpSpeed is passed as the t argument, which Vector3.Lerp clamps to 1. With the
            // default of 40, the camera goes straight to the target position.
            garageCameraTransform.position = Vector3.Lerp(garageCameraTransform.position, hit.point + (garageCameraTransform.position - hit.point).normalized * currentTargetDistance, lerpSpeed);
        }
    }
}

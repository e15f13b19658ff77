/*
 * Drives a car along a spline by repeatedly picking a target point `stepDistance` further along it
 * and steering the transform toward that point. Reaching the spline's end hands over to the next
 * spline from the `TrafficPointInfo` on its last visible control point. In ghost mode the model,
 * collider and physics are switched off, and `GhostMove` (not called here) advances `nowDistance`
 * by real time. `SetGhost(false)` puts the car back on the spline at that distance. Hitting
 * vehicles or blocking triggers stops driving, and `ReBack` retries every 4 seconds until nothing
 * overlaps and ground is below.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.AI;
public class AICar : MonoBehaviour
{
    public float speed = 3;
    public CurvySpline path;
    public float nowTF;
    public float steerSpeed = 100;
    public int dir = 1;
    public bool isRun = true;
    public Vector3 targetPosition;
    public float stepDistance = 3;

    /// <summary>
    /// Spline length, and the arc-length position of the current target (or of the ghost).
    /// </summary>
    public float totleDistance;
    public float nowDistance;

    private Vector3 localTarget = Vector3.zero;
    public bool isGhost;
    public GameObject carModel;
    /// <summary>
    /// `realtimeSinceStartup` at the last ghost tick.
    /// </summary>
    double lastTime;
    /// <summary>
    /// Count of blocking triggers currently overlapping; `ReBack` waits while it is above zero.
    /// </summary>
    int triggerNumber;
    public bool debug;
    public LayerMask groundLayer;
    public LayerMask Vehicle;
    public Transform[] wheels;
    private void Start()
    {
        totleDistance = path.Length;
        nowDistance = path.TFToDistance(nowTF);
        transform.position = path.MoveByLengthFast(ref nowTF, ref dir, 0.01f, CurvyClamping.Loop);
        transform.rotation = path.GetOrientationFast(nowTF);
        targetPosition = transform.position;
        GetNextTarget();
    }
    private void Update()
    {
        if (!path || !path.IsInitialized)
        {
            return;
        }
        if (isRun)
            AICtrl();
    }

    void AICtrl()
    {
        if (!isGhost)
        {
            localTarget = transform.InverseTransformPoint(targetPosition);
            // Target ahead: the turn rate is `atan(x/z)` in radians times `steerSpeed`, e.g.
            // `x=1`, `z=1` gives 0.785*100 = 78.5 degrees per second.
            if (localTarget.z >= 0)
            {
                transform.Translate(0, 0, speed * Time.deltaTime);
                transform.Rotate(0, Mathf.Atan(localTarget.x / localTarget.z) * steerSpeed * Time.deltaTime, 0);
            }
            else
            {
                // Target behind: keep moving forward while turning right at full `steerSpeed`
                // until it comes in front.
                transform.Translate(0, 0, speed * Time.deltaTime);
                transform.Rotate(0, steerSpeed * Time.deltaTime, 0);
            }

            for (int i = 0; i < wheels.Length; i++)
            {
                wheels[i].Rotate(speed * 100 * Time.deltaTime, 0, 0);
            }

            Vector3 playerPos = transform.position;
            Vector3 targetPos = targetPosition;
            // Height is ignored so slopes don't stop the target from counting as reached.
            playerPos.y = 0;
            targetPos.y = 0;

            if (Vector3.Distance(playerPos, targetPos) <= 3)
            {
                
                GetNextTarget();
            }
        }
        else
        {
        }
    }

    public void GhostMove()
    {
        // Uses real time, so irregular calls still advance by the full elapsed time, e.g. speed 3
        // over 0.5 s adds 1.5.
        nowDistance += speed * (Time.realtimeSinceStartup - (float)lastTime);
        // On overshoot the leftover distance is dropped, because `GetNextPath` restarts at
        // distance 0.
        if (nowDistance > totleDistance)
        {
            GetNextPath();
        }
        lastTime = Time.realtimeSinceStartup;
    }

    public Vector3 NowPosition()
    {
        nowTF = path.DistanceToTF(nowDistance);
        return path.MoveFast(ref nowTF, ref dir, 0, CurvyClamping.Clamp);
        
    }

    public void SetGhost(bool isOpen)
    {
        if (!isOpen)
        {
            
            carModel.SetActive(true);
            GetComponent<Collider>().enabled = true;
            nowTF = path.DistanceToTF(nowDistance);
            transform.position = path.MoveByLengthFast(ref nowTF, ref dir, 0.01f, CurvyClamping.Loop);
            transform.rotation = path.GetOrientationFast(nowTF);
            targetPosition = transform.position;
            // Keeps only yaw so the car sits level.
            transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
            GetComponent<Rigidbody>().isKinematic = false;
            GetComponent<Rigidbody>().velocity = Vector3.zero;
            GetNextTarget();
            isRun = true;
            // The count restarts because the collider was off while ghosted.
            triggerNumber = 0;
        }
        else
        {
            GetComponent<Rigidbody>().isKinematic = true;
            carModel.SetActive(false);
            GetComponent<Collider>().enabled = false;
            // Starts the ghost clock so the first `GhostMove` measures from here.
            lastTime = Time.realtimeSinceStartup;
        }
        isGhost = isOpen;
    }

    private void OnDrawGizmos()
    {
        if (!debug)
            return;
        if (!isGhost)
        {
            Gizmos.color = Color.green;
            Gizmos.DrawSphere(NowPosition(), 5);
        }
        else
        {
            Gizmos.color = Color.blue;
            Gizmos.DrawSphere(NowPosition(), 5);
        }
        
    }

    void GetNextPath()
    {
        path = path.LastVisibleControlPoint.GetComponent<TrafficPointInfo>().GetNextPath();
        totleDistance = path.Length;
        nowTF = 0;
        nowDistance = path.TFToDistance(nowTF);
        // Target starts 0.01 into the new spline.
        targetPosition = path.MoveBy(ref nowTF, ref dir, 0.01f, CurvyClamping.Loop);
    }

    void GetNextTarget()
    {
        // `nowTF` of 1 means the previous step already hit the end.
        if (nowTF >= 1)
        {
            GetNextPath();
            return;
        }

        nowDistance += stepDistance;
        nowTF = path.DistanceToTF(nowDistance);
        // Overshooting the end, e.g. length 100 with distance 98+3=101, clamps the target to TF
        // 0.99, then marks `nowTF` 1 so the next call switches path.
        if(nowTF >= 1.0f)
        {
            nowTF = 0.99f;
            targetPosition = path.MoveByLengthFast(ref nowTF, ref dir, 0, CurvyClamping.Clamp);
            nowTF = 1;
        }
        else
            targetPosition = path.MoveByLengthFast(ref nowTF, ref dir, 0, CurvyClamping.Clamp);

    }

    void FixedUpdate()
    {
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (LayerMask.LayerToName(collision.gameObject.transform.root.gameObject.layer) == "Vehicle")
        {
            GetComponent<Rigidbody>().isKinematic = false;
            // Push forward at current speed, stop steering and try resuming in 4 seconds.
            GetComponent<Rigidbody>().velocity = transform.forward * speed;
            isRun = false;
            Invoke("ReBack", 4);
        }
    }

    void ReBack()
    {
        if (triggerNumber > 0){
            Invoke("ReBack", 4);
            return;
        }

        // Casts 1 unit along local down from just above the pivot; resume only if ground is hit.
        if (Physics.Raycast(transform.position + transform.up * 0.1f, -transform.up, 1, groundLayer))
        {
            isRun = true;
        }
        else
        {
            Invoke("ReBack", 4);
        }

    }

    private void OnTriggerEnter(Collider other)
    {
        
        // Solid colliders and triggers named "AirCollider" both block driving.
        if (!other.isTrigger || other.name.Contains("AirCollider")){
            GetComponent<Rigidbody>().isKinematic = false;
            GetComponent<Rigidbody>().velocity = transform.forward * 2;
            isRun = false; triggerNumber++;
        }
        
    }

    private void OnTriggerExit(Collider other)
    {
        if (!other.isTrigger || other.name.Contains("AirCollider"))
        {
            triggerNumber--;
            // Clamps at zero and schedules a resume once nothing blocking remains.
            if (triggerNumber <= 0)
            {
                triggerNumber = 0;
                Invoke("ReBack", 4);
            }
                
        }
    }
}

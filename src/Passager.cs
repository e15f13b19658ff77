/*
 * Walks a passenger through a path's child points and then to a target, at 2 m/s on scaled time.
 * BeginGetOn and BeginGetOff each set a flag and post a begin message. Update then moves the
 * passenger one point at a time. Reaching the last point, or a skip call, runs EndWalk, which
 * clears the flag and posts the matching end message.
 */
using UnityEngine;
using System.Collections.Generic;

public class Passager : MonoBehaviour
{
    public bool isGettingOn;
    public bool isGettingOff;
    public GameObject getOnParkingArea;

    const float walkSpeed = 2;
    // The points still to walk to (world space); walkTarget is where the walk ends.
    List<Vector3> walkPoints = new List<Vector3>();
    Vector3 walkTarget;

    // Walks along the motorcycle's path to its seat.
    public void BeginGetOn(Transform path)
    {
        isGettingOn = true;
        // The path's root object must carry a MotorDriverAnimator, whose passagerTargetTransform
        // is the seat to walk to.
        BeginWalk(path, path.root.GetComponent<MotorDriverAnimator>().passagerTargetTransform, "MotorBikeBeginGetOn");
    }

    // Walks from the seat along the motorcycle's path to target.
    public void BeginGetOff(Transform path, Transform target)
    {
        isGettingOff = true;
        BeginWalk(path, target, "MotorBikeBeginGetOff");
    }

    void BeginWalk(Transform path, Transform target, string beginMessage)
    {
        walkPoints.Clear();
        for (int i = 0; i < path.childCount; i++)
        {
            walkPoints.Add(path.GetChild(i).position);
        }
        walkTarget = target.position;
        // The target is appended as the last point, so the walk always ends exactly on it.
        walkPoints.Add(walkTarget);
        NotificationCenter.DefaultCenter.PostNotification(this, beginMessage);
    }

    void Update()
    {
        if (walkPoints.Count == 0)
        {
            return;
        }
        Vector3 direction = walkPoints[0] - transform.position;
        direction.y = 0;
        // When the point is straight above or below, the flat direction is zero, so the facing is
        // left as it was.
        if (direction != Vector3.zero)
        {
            transform.forward = direction;
        }
        transform.position = Vector3.MoveTowards(transform.position, walkPoints[0], walkSpeed * Time.deltaTime);
        // MoveTowards returns the point itself once it is within one step, so this exact
        // comparison does succeed.
        if (transform.position == walkPoints[0])
        {
            walkPoints.RemoveAt(0);
            if (walkPoints.Count == 0)
            {
                EndWalk();
            }
        }
    }

    void EndWalk()
    {
        walkPoints.Clear();
        // isGettingOn is checked first, so if both flags are set only getting on ends. If neither
        // is set, nothing is posted.
        if (isGettingOn)
        {
            isGettingOn = false;
            NotificationCenter.DefaultCenter.PostNotification(this, "MotorBikeEndGetOn");
        }
        else if (isGettingOff)
        {
            isGettingOff = false;
            NotificationCenter.DefaultCenter.PostNotification(this, "MotorBikeEndGetOff");
        }
    }

    /// <summary>
    /// Ends the walk where the passenger stands. SetToWalkOnTargetPosition can then place the
    /// passenger on the target.
    /// </summary>
    public void SkipWalkOn()
    {
        EndWalk();
    }

    public void SkipWalkOff()
    {
        EndWalk();
    }

    public void SetToWalkOnTargetPosition()
    {
        // walkTarget is the target of the latest BeginWalk, and it is the zero vector before any
        // walk.
        transform.position = walkTarget;
    }

    public void SetToWalkOffTargetPosition()
    {
        transform.position = walkTarget;
    }
}

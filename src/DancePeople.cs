/*
 * Makes a crowd member dance in place until WalkToTarget gives it a path of points. It then turns
 * toward each point in turn and walks through it, switches to an uphill walk for the last leg, and
 * deactivates itself past the final point.
 */
using UnityEngine;

public class DancePeople : MonoBehaviour 
{
	public string[] danceArray;

	public Transform[] walkPoints;
	public int nowPoint;

	public bool walkToTarget;

	void Start () 
	{
		PlayDance();
	}

	void PlayDance()
	{
		// A random start between 0 and 0.9 of the clip keeps dancers out of step.
		GetComponent<Animator>().Play("dance",-1,Random.Range(0.0f,0.9f));

	}

	public void WalkToTarget(Transform[] points)
	{
		walkPoints = points;

		walkToTarget = true;
		GetComponent<Animator>().CrossFade("IdleWalk",0.1f);

		// An actor on the positive local x side of the last point starts from the second-to-last
		// point, which needs at least two points; others are placed at the first point and dropped
		// onto the ground below.
		if(walkPoints[walkPoints.Length -1].InverseTransformPoint(transform.position).x > 0)
		{
			nowPoint = walkPoints.Length-2;
		}
		else
		{
			transform.position = new Vector3(walkPoints[0].position.x,transform.position.y,walkPoints[0].position.z);
            RaycastHit hit;
            if( Physics.Raycast ( transform.position, -transform.up, out hit ) )
            {
                transform.position = hit.point;
            }
		}
	}

	void SetSpeed()
	{
		GetComponent<Animator>().speed = 1;
	}

	void Update()
	{
		if(walkToTarget)
		{
			Quaternion oldRotation = transform.rotation;

			// Forward is set only to read the yaw toward the point; the old rotation is then
			// restored so the turn eases at 300 degrees per second.
			transform.forward = walkPoints[nowPoint].position-transform.position;
			Vector3 targetEuler = new Vector3(0,transform.eulerAngles.y,0);
			transform.rotation= oldRotation;

			transform.rotation = Quaternion.RotateTowards(transform.rotation,Quaternion.Euler(targetEuler),300 * Time.deltaTime);

			transform.Translate(0,0,1 * Time.deltaTime);

			if(nowPoint == walkPoints.Length-1)
			{
				transform.Translate(0,0.5f * Time.deltaTime,0);
			}

			// Arrival is checked on x and z only within 0.3 units. For example, with 4 points,
			// index 3 switches to the uphill walk and index 4 ends the walk.
			if(Vector2.Distance(new Vector2(transform.position.x,transform.position.z),
			   new Vector2(walkPoints[nowPoint].position.x,walkPoints[nowPoint].position.z))<0.3f)
			{
				nowPoint++;

				if(nowPoint == walkPoints.Length-1)
				{
					GetComponent<Animator>().CrossFade("UphillWalk",0.5f);
				}

				if(nowPoint == walkPoints.Length)
				{
					walkToTarget = false;
					gameObject.SetActive(false);
				}
			}
		}
	}
}

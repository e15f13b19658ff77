/*
 * Marks a park complete once the car has stood still inside the area for completeTime seconds.
 * While the center trigger is hit, each frame measures the horizontal speed of the target's parent
 * Rigidbody. With all four side triggers clear and that speed under 0.1, the timer grows and a
 * ParkInfo bar shows progress; otherwise the timer resets. On success a bus area sends ParkOK,
 * posts the notification and hides its parent, while any other area calls ParkngIn on its get-on
 * and get-off components.
 */
using UnityEngine;

public class ParkArea : MonoBehaviour {

		public ParkTriger[] Sides;

		public ParkTriger center;

		public float angle;

		public float time;

		public float progress;

		public float completeTime = 2;

		public bool succeed;

		public ParkInfo bar;

		private float targetSpeed;

		public string ParkCompleteSendMessge = "ParkComplete";

		public bool busParkingArea = true;

		public ParkingGetOnArea parkingGetOnArea;
		public ParkingGetOffArea parkingGetOffArea;

		void Start()
		{
			// The get-on and get-off components are only looked up for non-bus areas.
			if(!busParkingArea)
			{
			parkingGetOnArea = gameObject.GetComponent<ParkingGetOnArea>();
			parkingGetOffArea = gameObject.GetComponent<ParkingGetOffArea>();
			}

			Transform stopPoint = transform.FindChild("StopPoint");
			if(stopPoint!= null)
				stopPoint.gameObject.SetActive(false);
		}

		void Update()
		{
				if(succeed)
			return;
				if(center.hitCount >0 && !succeed)
				{

						Vector3 vec = center.target.parent.GetComponent<Rigidbody>().velocity;
						// The vertical component is zeroed so that only horizontal motion counts
						// toward the 0.1 threshold.
						vec.y = 0;
		targetSpeed = vec.magnitude;
						if(Sides[0].hitCount == 0 && Sides[1].hitCount == 0 &&Sides[2].hitCount == 0 && Sides[3].hitCount == 0 && center.hitCount >0 && targetSpeed < 0.1F)
						{
								if(!bar){
								bar = (Instantiate(Resources.Load("ParkInfo")) as GameObject).GetComponent<ParkInfo>();
								}
								
								time += Time.deltaTime;
				
				// With completeTime 2 at 60 fps, this needs about 120 consecutive still frames.
				if(time>= completeTime)
				{
					time = completeTime;
				succeed = true;
					if(bar)
				Destroy(bar.gameObject);
					if(busParkingArea) {
					gameObject.SendMessage("ParkOK" ,center.target.gameObject , SendMessageOptions.DontRequireReceiver );
					NotificationCenter.DefaultCenter.PostNotification(this,ParkCompleteSendMessge);


						transform.parent.gameObject.SetActive(false);

					}

					else
					{
							if(parkingGetOffArea != null)
							parkingGetOffArea.ParkngIn();

							if(parkingGetOnArea != null)
							parkingGetOnArea.ParkngIn();
					}

				}
				bar.SetBar(progress);

						
						}else{
							
							time = 0;
							
							
						}

		// Progress is computed after SetBar, so the bar shows the previous frame's value; e.g. 1 s
		// of a 2 s completeTime gives 0.5.
		progress = time/completeTime;


				}else if(bar){
					// Leaving the center removes the bar but keeps the timer, which only resets
					// while the center is still hit and the car moves or touches a side.
					Destroy(bar.gameObject);
				}

		}
}

/*
 * Writes range, speed and heading of the submarine's target into a text mesh each frame. While a
 * torpedo is running, it adds a countdown to the torpedo's estimated arrival. With no target, the
 * text is cleared.
 */
using UnityEngine;

public class TargetInfo : MonoBehaviour {

	private Submarine _submarine;
	private tk2dTextMesh _text;
	
	// Use this for initialization
	void Start () 
	{
		_submarine = GameObject.Find ("us_balao").GetComponent<Submarine>();
		_text = GetComponent<tk2dTextMesh>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		Transform target = _submarine.getTarget();
		
		if(target)
		{
			int dist = (int)(Vector3.Distance(_submarine.transform.position, target.position) * 17.492f * 1.093613f);
			float unitsPerSecondToKnots = 34.00172f;
			// Only the x and z velocity components enter the speed, so vertical motion is ignored.
			int vel = (int)(unitsPerSecondToKnots * Mathf.Sqrt(target.GetComponent<Rigidbody>().velocity.x*target.GetComponent<Rigidbody>().velocity.x + 
				                                        target.GetComponent<Rigidbody>().velocity.z*target.GetComponent<Rigidbody>().velocity.z));
			int dir = (int)target.eulerAngles.y;
			_text.text = dist.ToString() + "yd, " +
							vel.ToString () + "kts, " + 
							dir.ToString() + "°";
			int lastTorpFireDist = _submarine.getLastTorpedoFireDistanceToTarget();
			// The countdown needs a recorded fire distance above zero and a last torpedo that
			// still exists.
			if(lastTorpFireDist > 0 && _submarine.getLastTorpedo())
			{
				float fireTime = _submarine.getLastTorpedoFireTime();
				float travelTimeSec = lastTorpFireDist / 23.664423f;
				// The remaining time is the travel time at the fire distance minus the time
				// elapsed since firing. It becomes negative once the estimate has passed.
				int estArrivalTimeSec = (int)(travelTimeSec - (Time.time - fireTime));
				_text.text += "\nTorpedo Time: " + estArrivalTimeSec + "s";
			}
		}
		else
		{
			_text.text = string.Empty;
		}
		
		_text.Commit();
	}
}

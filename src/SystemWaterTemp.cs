/*
 * Rotates a dial needle each frame from its own WaterTemperature reading, using a piecewise-linear
 * map from °F to a z angle.
 */
using UnityEngine;

public class SystemWaterTemp : MonoBehaviour {
	
	private WaterTemperature _waterTemp; 

	// Use this for initialization
	void Start () 
	{	
		_waterTemp = new WaterTemperature();
		transform.eulerAngles = new Vector3(0,0,0);
	}
	
	// Update is called once per frame
	void Update () 
	{
		float degF = _waterTemp.getCurrentWaterTemperature();
		float angle = 0.0f;

		// For example, 70 °F falls in the middle segment and gives 12 - 24 = -12 degrees.
		if(degF >= 32 && degF < 60)
		{
			angle = 49.0f - 1.32f * (degF - 32.0f);
		}
		else if(degF >= 60 && degF < 80)
		{
			angle = 12.0f - 2.4f * (degF - 60.0f);
		}
		else
		{
			angle = -36.0f - (degF - 80.0f);
		}

		transform.eulerAngles = new Vector3(0,0,angle);
	}
}

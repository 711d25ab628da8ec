using UnityEngine;

/**
 *  It is quite clear that at the surface this water would be very cold,
 *  33-40 deg F, and being salty it would remain liquid. Such a temperature
 *  just over the water and meeting tremendous evaporation would cool the
 *  air and cause the fog.
 *
 */
/// <summary>
/// Models water temperature in °F from depth, month and a thermal layer depth that depends on
/// position.
/// </summary>
public class WaterTemperature
{
	private Submarine _submarine;
	private Session _session;
	private float _thermalLayerStartDepth;

	public WaterTemperature ()
	{
		_submarine = GameObject.Find ("us_balao").GetComponent<Submarine>();
		_session = GameObject.Find ("Session").GetComponent<Session>();
	}

	public float getThermalLayerStartDepth()
	{
		this.computeThermalLayerStartDepth ();
		return this._thermalLayerStartDepth;
	}

	public float getCurrentWaterTemperature()
	{
		// Depth is taken as a magnitude, so the sign convention of the depth value does not
		// matter.
		float depth = Mathf.Abs(_submarine.getCurrentDepth ());

		int month = _session.getClockMonth ();
		float seasonMultiplier = 1.0f;
		// Months outside 1–12 keep a multiplier of 1.0.
		switch (month) {
		case 1:
			seasonMultiplier = 0.6f; break;
		case 2:
			seasonMultiplier = 0.6f; break;
		case 3:
			seasonMultiplier = 0.7f; break;
		case 4:
			seasonMultiplier = 0.75f; break;
		case 5:
			seasonMultiplier = 0.8f; break;
		case 6:
			seasonMultiplier = 0.9f; break;
		case 7:
			seasonMultiplier = 1.0f; break;
		case 8:
			seasonMultiplier = 1.0f; break;
		case 9:
			seasonMultiplier = 0.9f; break;
		case 10:
			seasonMultiplier = 0.8f; break;
		case 11:
			seasonMultiplier = 0.7f; break;
		case 12:
			seasonMultiplier = 0.6f; break;
		}

		float waterTemp = 72.0f;
		computeThermalLayerStartDepth ();
		if (depth < _thermalLayerStartDepth) {
			// Above the layer the temperature drops linearly, by up to 10 × multiplier at the
			// layer depth.
			waterTemp -= 10.0f * seasonMultiplier * depth / _thermalLayerStartDepth;
		} else {
			waterTemp -= 10.0f*seasonMultiplier*depth / _thermalLayerStartDepth;
			// Below the layer it drops a further multiplier degrees per unit of depth. For
			// example, with a layer at 300, a multiplier of 0.6 and a depth of 330: 72 − 6.6 − 18
			// = 47.4, and × 0.6 = 28.44, which is clamped to 32.
			waterTemp -= 30.0f*seasonMultiplier*(depth - _thermalLayerStartDepth) / 30.0f;
		}

		waterTemp *= seasonMultiplier;
		if(waterTemp < 32)
		{
			waterTemp = 32;
		}
		return waterTemp;
	}

	private void computeThermalLayerStartDepth()
	{
		Vector2 mapPos = _submarine.getMapPosition ();
		// The seed is the truncated distance from the origin × 1000. Every position at the same
		// distance gets the same layer depth, which lies in 250–450.
		float hash = 1000f * mapPos.magnitude;

		// This reseeds Unity's shared Random state.
		Random.InitState (((int)hash));
		float variance = Random.Range (0.0f, 0.0f);
		_thermalLayerStartDepth = Random.Range (250.0f, 450.0f);
	}
}

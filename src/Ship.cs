using UnityEngine;

/// <summary>
/// A ship of the patrol, moved by its rigidbody.
/// </summary>
public class Ship : MonoBehaviour
{
	/// <summary>
	/// Yards per scene unit, as TargetInfo converts them, over yards per map unit, as
	/// TargetLeadAngle converts them.
	/// </summary>
	private const float MAP_UNITS_PER_SCENE_UNIT = 17.492f * 1.093613f / 6277.34f;

	public string _class = "Freighter";
	public string _type = "merchant";
	public bool _isSinking = false;

	public Vector3 _bulletHitPosition;

	private Submarine _submarine;

	void Awake()
	{
		_submarine = GameObject.Find("us_balao").GetComponent<Submarine>();
	}

	public bool isSinking() { return _isSinking; }

	public string getClass() { return _class; }

	/// <summary>
	/// Knots over the water, from the rigidbody's horizontal velocity as TargetInfo computes them.
	/// </summary>
	public float getVelocity()
	{
		Vector3 velocity = GetComponent<Rigidbody>().velocity;
		return 34.00172f * Mathf.Sqrt(velocity.x * velocity.x + velocity.z * velocity.z);
	}

	/// <summary>
	/// The boat's map position plus this ship's offset from the boat, scaled so that
	/// TargetLeadAngle's yards equal TargetInfo's.
	/// </summary>
	public Vector2 getMapPosition()
	{
		Vector3 offset = transform.position - _submarine.transform.position;
		return _submarine.getMapPosition() + new Vector2(offset.x, offset.z) * MAP_UNITS_PER_SCENE_UNIT;
	}

	public void setBulletHitPosition(Vector3 position)
	{
		_bulletHitPosition = position;
	}
}

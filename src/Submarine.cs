using System.Collections;
using UnityEngine;

/// <summary>
/// The player's boat. The scene sets its state; each frame the boat dives or rises toward the
/// ordered depth, and the deck gun fires shells from the scene's shell prefab.
/// </summary>
public class Submarine : MonoBehaviour
{
	/// <summary>
	/// Feet per scene unit: 17.492 × 1.093613 yards, as TargetInfo converts them.
	/// </summary>
	private const float FEET_PER_UNIT = 17.492f * 1.093613f * 3.0f;

	public string _name;
	public float _hullPercent = 100.0f;
	public float _dieselOilPercent = 100.0f;
	public float _batteryPercent = 100.0f;
	public float _airPercent = 100.0f;
	public Vector2 _mapPosition;
	/// <summary>
	/// Knots.
	/// </summary>
	public float _velocity;
	public float _angle;
	public Vector2 _targetSector;
	public float _targetSectorSetTime;
	public ArrayList _wayPoints = new ArrayList();
	public bool _isInDetailMap;
	public bool _isControlInFocus;
	public bool _useFWDTorpedos = true;
	public bool _isDestroyed;

	public GameObject _lastTorpedo;
	public float _lastTorpedoFireTime;
	public int _lastTorpedoFireDistanceToTarget;

	public bool _medalNavyCross;
	public bool _medalBronzeStar;
	public bool _medalPurpleHeart;
	public bool _medalNavyCommendation;
	public bool _medalAsiaticPacificCampaign;
	public bool _medalCombatInsignia0;
	public bool _medalCombatInsignia1;
	public bool _medalCombatInsignia2;
	public bool _medalCombatInsignia3;
	public bool _medalLegionOfMerrit;
	public bool _medalOfHonor;

	/// <summary>
	/// Feet below the surface, now and as ordered, and feet per second toward the order.
	/// </summary>
	public float _currentDepth;
	public DepthTarget _depthTarget;
	public float _diveRate = 5.0f;

	public GameObject _bullet;
	public Transform _gun;
	public float _muzzleVelocity = 40.0f;
	public float _reloadTime = 2.0f;

	/// <summary>
	/// Which hull material shows: the caustics one under water, with its strength.
	/// </summary>
	public bool _causticsMaterialShown;
	public float _causticsStrength;

	private Transform _target;
	private bool _fireSolutionReady;
	private float _lastGunFireTime = -1000.0f;

	void Update()
	{
		float step = _diveRate * Time.deltaTime;
		float diff = _depthTarget._depth - _currentDepth;
		_currentDepth = Mathf.Abs(diff) <= step ? _depthTarget._depth : _currentDepth + Mathf.Clamp(diff, -step, step);
		Vector3 position = transform.position;
		transform.position = new Vector3(position.x, -_currentDepth / FEET_PER_UNIT, position.z);
	}

	/// <summary>
	/// Fires a shell along the gun's aim, at most once per reload interval.
	/// </summary>
	public void fireGun()
	{
		if (Time.time - _lastGunFireTime < _reloadTime)
		{
			return;
		}
		_lastGunFireTime = Time.time;
		GameObject shell = (GameObject)Instantiate(_bullet);
		shell.transform.position = _gun.position;
		shell.GetComponent<Rigidbody>().velocity = _gun.forward * _muzzleVelocity;
	}

	public string getName() { return _name; }
	public float getHullPercent() { return _hullPercent; }
	public float getDieselOilPercent() { return _dieselOilPercent; }
	public float getBatteryPercent() { return _batteryPercent; }
	public float getAirPercent() { return _airPercent; }
	public Vector2 getMapPosition() { return _mapPosition; }
	public float getVelocity() { return _velocity; }
	public float getAngle() { return _angle; }
	public Vector2 getTargetSector() { return _targetSector; }
	public float getTargetSectorSetTime() { return _targetSectorSetTime; }
	public ArrayList getWayPoints() { return _wayPoints; }
	public bool isInDetailMap() { return _isInDetailMap; }
	public bool isControlInFocus() { return _isControlInFocus; }
	public bool useFWDTorpedos() { return _useFWDTorpedos; }
	public bool isDestroyed() { return _isDestroyed; }
	public float getCurrentDepth() { return _currentDepth; }
	public Vector3 getLocalPosition() { return transform.position; }
	public Systems getSystems() { return GetComponent<Systems>(); }

	public GameObject getLastTorpedo() { return _lastTorpedo; }
	public float getLastTorpedoFireTime() { return _lastTorpedoFireTime; }
	public int getLastTorpedoFireDistanceToTarget() { return _lastTorpedoFireDistanceToTarget; }

	public bool hasGotMedalNavyCross() { return _medalNavyCross; }
	public bool hasGotMedalBronzeStar() { return _medalBronzeStar; }
	public bool hasGotMedalPurpleHeart() { return _medalPurpleHeart; }
	public bool hasGotMedalNavyCommendation() { return _medalNavyCommendation; }
	public bool hasGotMedalAsiaticPacificCampaign() { return _medalAsiaticPacificCampaign; }
	public bool hasGotMedalCombatInsignia0() { return _medalCombatInsignia0; }
	public bool hasGotMedalCombatInsignia1() { return _medalCombatInsignia1; }
	public bool hasGotMedalCombatInsignia2() { return _medalCombatInsignia2; }
	public bool hasGotMedalCombatInsignia3() { return _medalCombatInsignia3; }
	public bool hasGotMedalLegionOfMerrit() { return _medalLegionOfMerrit; }
	public bool hasGotMedalOfHonor() { return _medalOfHonor; }

	public void setTarget(Transform target) { _target = target; }
	public Transform getTarget() { return _target; }
	public void setFireSolutionReady(bool ready) { _fireSolutionReady = ready; }
	public bool isFireSolutionReady() { return _fireSolutionReady; }

	public bool isUnderWater() { return _currentDepth > 0.0f; }

	public bool isBridgeModePossible() { return !isUnderWater() && !_isDestroyed; }

	public bool isDestroyedShowOuterView() { return _isDestroyed; }

	/// <summary>
	/// True while the last torpedo still runs.
	/// </summary>
	public bool showRedArrowForTorpedo() { return _lastTorpedo; }

	/// <summary>
	/// True once fuel, battery or air is under 1 percent.
	/// </summary>
	public bool ranOutOfResources()
	{
		return _dieselOilPercent < 1.0f || _batteryPercent < 1.0f || _airPercent < 1.0f;
	}

	public void setStandardMaterial()
	{
		_causticsMaterialShown = false;
	}

	public void setCausticsMaterial(float strength)
	{
		_causticsMaterialShown = true;
		_causticsStrength = strength;
	}
}

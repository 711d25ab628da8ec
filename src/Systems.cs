using UnityEngine;

/// <summary>
/// Damage and repair of the midship section and the deck gun. One damaged section at a time is
/// under repair; it gains percent over time and is repaired at 100.
/// </summary>
public class Systems : MonoBehaviour
{
	public enum Status { OK, DAMAGED, REPAIRING, REPAIRED, WRECKED, FLOODED }

	public Status _midShipStatus = Status.OK;
	public float _midShipRepairPercent = 0.0f;
	public Status _deckGunStatus = Status.OK;
	public float _deckGunRepairPercent = 0.0f;
	public float _repairPercentPerSecond = 1.0f;

	void Update()
	{
		repair(ref _midShipStatus, ref _midShipRepairPercent);
		repair(ref _deckGunStatus, ref _deckGunRepairPercent);
	}

	private void repair(ref Status status, ref float percent)
	{
		if (status != Status.REPAIRING)
		{
			return;
		}
		percent = Mathf.Clamp(percent + _repairPercentPerSecond * Time.deltaTime, 0.0f, 100.0f);
		if (percent >= 100.0f)
		{
			status = Status.REPAIRED;
		}
	}

	public Status getMidShipStatus() { return _midShipStatus; }

	public float getMidShipRepairPercent() { return _midShipRepairPercent; }

	public Status getDeckGunStatus() { return _deckGunStatus; }

	public void setMidShipRepairPriority()
	{
		prioritize(ref _midShipStatus, ref _deckGunStatus);
	}

	public void setDeckGunRepairPriority()
	{
		prioritize(ref _deckGunStatus, ref _midShipStatus);
	}

	/// <summary>
	/// A damaged section goes under repair; the other one, if under repair, waits again with its
	/// percent kept.
	/// </summary>
	private void prioritize(ref Status section, ref Status other)
	{
		if (section != Status.DAMAGED)
		{
			return;
		}
		section = Status.REPAIRING;
		if (other == Status.REPAIRING)
		{
			other = Status.DAMAGED;
		}
	}
}

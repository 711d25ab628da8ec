using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The patrol's ships. The nearest one is the last contact.
/// </summary>
public class ShipsManager : MonoBehaviour
{
	public Ship[] _ships;

	private Submarine _submarine;

	void Awake()
	{
		_submarine = GameObject.Find("us_balao").GetComponent<Submarine>();
	}

	public Ship findByTransform(Transform shipTransform)
	{
		return Array.Find(_ships, ship => ship.transform == shipTransform);
	}

	public ArrayList getShipsData()
	{
		ArrayList shipsData = new ArrayList();
		foreach (Ship ship in _ships)
		{
			ShipData shipData = new ShipData();
			shipData._name = ship.name;
			shipData._status = ship.isSinking() ? "sunk" : "afloat";
			shipsData.Add(shipData);
		}
		return shipsData;
	}

	private Ship getNearestShip()
	{
		Ship nearest = null;
		foreach (Ship ship in _ships)
		{
			if (nearest == null || distance(ship) < distance(nearest))
			{
				nearest = ship;
			}
		}
		return nearest;
	}

	private float distance(Ship ship)
	{
		return Vector3.Distance(ship.transform.position, _submarine.transform.position);
	}

	/// <summary>
	/// The nearest ship's type word, such as "merchant".
	/// </summary>
	public string getContactTypeString()
	{
		return getNearestShip()._type;
	}

	/// <summary>
	/// The nearest ship's bearing from the boat in whole degrees, clockwise from north (+z).
	/// </summary>
	public int getBearingLastContact()
	{
		Vector3 offset = getNearestShip().transform.position - _submarine.transform.position;
		int bearing = (int)MathF.Round(MathF.Atan2(offset.x, offset.z) * Mathf.Rad2Deg);
		return (bearing + 360) % 360;
	}
}

using System;
using UnityEngine;

public static class Utils
{
	/// <summary>
	/// Map offsets from the map's centre to the sector grid: cells are 100 wide and 103 high, as in
	/// PatrolArea, and a position belongs to the nearest cell centre.
	/// </summary>
	public static Vector2 mapToSectorCoordinates(Vector2 mapPosition)
	{
		return new Vector2(MathF.Round(mapPosition.x / 100.0f), MathF.Round(mapPosition.y / 103.0f));
	}
}

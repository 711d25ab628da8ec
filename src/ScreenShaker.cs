using UnityEngine;

/// <summary>
/// Holds the current shake offset of the screens below it.
/// </summary>
public class ScreenShaker : MonoBehaviour
{
	public float _dx;
	public float _dy;

	public float getDX() { return _dx; }

	public float getDY() { return _dy; }
}

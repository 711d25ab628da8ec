using UnityEngine;

/// <summary>
/// The menu's ocean: two running waves that cross at a right angle.
/// </summary>
public class OceanMenu : MonoBehaviour
{
	public float _waveHeight = 0.2f;
	public float _waveLength = 8.0f;
	public float _waveSpeed = 2.0f;

	/// <summary>
	/// The height of the water at x, z now.
	/// </summary>
	public float getHeightAt(float x, float z)
	{
		float k = 2 * Mathf.PI / _waveLength;
		float phase = Time.time * _waveSpeed * k;
		return _waveHeight * (Mathf.Sin(k * x - phase) + 0.5f * Mathf.Sin(k * z - phase)) / 1.5f;
	}
}

using UnityEngine;

/// <summary>
/// The patrol's weather as the scene sets it.
/// </summary>
public class Weather : MonoBehaviour
{
	public enum Visibility { superb, good, fair, poor }

	public bool _isRaining = false;
	public Visibility _visibility = Visibility.good;

	public bool isRaining() { return _isRaining; }

	public Visibility getVisibility() { return _visibility; }

	/// <summary>
	/// The visibility's word, such as "good".
	/// </summary>
	public string getVisibilityText() { return _visibility.ToString(); }
}

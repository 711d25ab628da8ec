/// <summary>
/// Settings shared by the patrol scripts.
/// </summary>
public static class Globals
{
	/// <summary>
	/// While false the patrol buttons are hidden.
	/// </summary>
	public static bool _guiEnabled = true;
	/// <summary>
	/// The periscope zoom step from 1 to 4, as PeriscopeZoom last set it.
	/// </summary>
	public static int _periscopeZoom = 1;
}

/// <summary>
/// A ship's line in the attack results.
/// </summary>
public class ShipData
{
	public string _name;
	/// <summary>
	/// "sunk" or "afloat".
	/// </summary>
	public string _status;
}

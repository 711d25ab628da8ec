/// <summary>
/// The depth in feet that the boat is ordered to; the boat moves toward it.
/// </summary>
public class DepthTarget
{
	public const float PERISCOPE_DEPTH = 60.0f;

	public float _depth;

	public void setPeriscopeDepth()
	{
		_depth = PERISCOPE_DEPTH;
	}
}

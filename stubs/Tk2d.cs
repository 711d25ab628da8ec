// Stand-in for the 2D toolkit's sprites, text meshes and camera anchors. Nothing is drawn: the sprite
// shown and the committed text stay readable so that the host can print the screen.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
	public Color color = new Color(1f, 1f, 1f, 1f);
	public Vector3 scale = new Vector3(1f, 1f, 1f);
	public string spriteName { get; private set; }
	public void SetSprite(string name) { spriteName = name; }
}

public class tk2dClippedSprite : tk2dSprite
{
	public Vector2 clipTopRight = new Vector2(1f, 1f);
}

public class tk2dTextMesh : MonoBehaviour
{
	public string text = string.Empty;
	public Color color = new Color(1f, 1f, 1f, 1f);
	/// <summary>The text as last committed, which is what shows.</summary>
	public string shownText { get; private set; } = string.Empty;
	public void Commit() { shownText = text; }
}

/// <summary>Places its object on screen through its camera: at the anchor point, a fraction of the
/// screen (the host's setting, the centre by default), plus the offset in 720-high layout pixels.</summary>
public class tk2dCameraAnchor : MonoBehaviour
{
	public Vector2 anchorPoint = new Vector2(0.5f, 0.5f);
	private Vector2 _offset;
	private Camera _camera;

	public Vector2 AnchorOffsetPixels
	{
		get { return _offset; }
		set { _offset = value; place(); }
	}

	public Camera AnchorCamera
	{
		get { return _camera; }
		set { _camera = value; place(); }
	}

	private void place()
	{
		if (!_camera) return;
		float scale = Screen.height / 720f;
		float depth = _camera.WorldToScreenPoint(transform.position).z;
		transform.position = _camera.ScreenToWorldPoint(new Vector3(
			anchorPoint.x * Screen.width + _offset.x * scale, anchorPoint.y * Screen.height + _offset.y * scale, depth));
	}
}

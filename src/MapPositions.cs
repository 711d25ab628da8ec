/*
 * In map view, moves a camera anchor to the mouse position once on each press of the left button,
 * shifted by the parent ScreenShaker's DX and DY offsets. Outside map view, input is ignored and
 * the anchor stays where it was.
 */
using System.Collections;
using UnityEngine;

public class MapPositions : MonoBehaviour
{
	/// <summary>
	/// These public references are assigned outside this code, and Start and Update use them
	/// without any lookup.
	/// </summary>
	public Submarine _submarine;
	public ViewStateManager _viewStateManager;
	public tk2dCameraAnchor _anchor;
	public Camera _tk2dcamera;

	private ScreenShaker _screenShaker;
	/// <summary>
	/// Remembers whether the button was already down, so the anchor moves only on the frame a press
	/// begins and not while it is held.
	/// </summary>
	private bool _mousePressed;

	private float _subOnMapX = 430;
	private float _subOnMapY = -18;

	// Use this for initialization
	void Start ()
	{
		_screenShaker = base.gameObject.GetComponentInParent<ScreenShaker> ();
		// The anchor starts at the fixed offset held in these two fields.
		_anchor.AnchorOffsetPixels = new Vector2 (_subOnMapX, _subOnMapY);

		_mousePressed = false;
	}
	
	// Update is called once per frame
	void Update ()
	{
		ViewStateManager.State state = _viewStateManager.getCurrentState();
		bool inMapView = (state == ViewStateManager.State.MapView);
		if (!inMapView)
		{
			return;
		}

		float dx = _screenShaker.getDX();
		float dy = _screenShaker.getDY();

		ArrayList wayPoints = _submarine.getWayPoints();

		for(int i=0; i<wayPoints.Count; i++)
		{
		}


		if(!_mousePressed && Input.GetMouseButton(0))
		{
			_mousePressed = true;
			float x = Input.mousePosition.x;
			float y = Input.mousePosition.y;
			_anchor.AnchorOffsetPixels = new Vector2 (x+dx, y+dy);
		}
		else if (_mousePressed && !Input.GetMouseButton(0))
		{
			_mousePressed = false;
		}

	}
}

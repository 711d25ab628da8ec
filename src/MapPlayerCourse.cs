/*
 * Shows the submarine's heading marker only in map view and only while its velocity is at least
 * 1.0. The marker's camera anchor follows the submarine's map position, and the sprite rotates to
 * match the submarine's angle.
 */
using UnityEngine;

public class MapPlayerCourse : MonoBehaviour
{
	private Submarine _submarine;
	private ViewStateManager _viewStateManager;
	private tk2dCameraAnchor _anchor;
	private tk2dSprite _sprite;

	// Use this for initialization
	void Start ()
	{
		_submarine = GameObject.Find ("us_balao").GetComponent<Submarine>();
		_viewStateManager = GameObject.Find ("ViewStateManager").GetComponent<ViewStateManager> ();
		_anchor = GameObject.Find ("Map Player Course").GetComponent<tk2dCameraAnchor>();
		Vector2 xy = _submarine.getMapPosition();
		// The anchor is placed once here so the marker already sits at the submarine's position
		// before the first Update.
		_anchor.AnchorOffsetPixels = new Vector2(xy.x, xy.y);

		_sprite = GetComponent<tk2dSprite>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		ViewStateManager.State state = _viewStateManager.getCurrentState();
		bool inMapView = (state == ViewStateManager.State.MapView);
		if (!inMapView) {
			this.gameObject.GetComponent<Renderer>().enabled = false;
			return;
		}

		// Below 1.0 the renderer is switched off and the frame ends, so a stopped or slow
		// submarine shows no course.
		if(_submarine.getVelocity () < 1.0f)
		{
			this.gameObject.GetComponent<Renderer>().enabled = false;
			return;
		}
		else
		{
			this.gameObject.GetComponent<Renderer>().enabled = true;
			
		}
		if(_submarine.isInDetailMap ())
		{
			// In the detail map the anchor uses a zero offset instead of following the map
			// position.
			_anchor.AnchorOffsetPixels = new Vector2(0,0);
		}
		else{
			Vector2 xy = _submarine.getMapPosition();
			_anchor.AnchorOffsetPixels = new Vector2(xy.x,xy.y);
			
		}

		// The rotation is 180 minus the submarine angle. For example, an angle of 90 gives 90
		// degrees about z, and an angle of 0 gives 180.
		_sprite.transform.eulerAngles=(new Vector3(0, 0, 180 - _submarine.getAngle()));
	}
}

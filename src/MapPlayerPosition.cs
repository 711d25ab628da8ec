/*
 * Keeps the submarine's position marker visible only in map view. Each frame its camera anchor
 * moves to the submarine's map position, or to a zero offset while the submarine reports the
 * detail map.
 */
using UnityEngine;

public class MapPlayerPosition : MonoBehaviour
{
	private Submarine _submarine;
	private ViewStateManager _viewStateManager;
	private tk2dCameraAnchor _anchor;

	// Use this for initialization
	void Start ()
	{
		_submarine = GameObject.Find ("us_balao").GetComponent<Submarine>();
		_viewStateManager = GameObject.Find ("ViewStateManager").GetComponent<ViewStateManager> ();
		_anchor = GameObject.Find ("Map Player Position").GetComponent<tk2dCameraAnchor>();
		Vector2 xy = _submarine.getMapPosition();
		// Setting the anchor here keeps it at the submarine's position before the first Update
		// runs.
		_anchor.AnchorOffsetPixels = new Vector2(xy.x, xy.y);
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
		
		this.gameObject.GetComponent<Renderer>().enabled = true;

		if(_submarine.isInDetailMap ())
		{
			_anchor.AnchorOffsetPixels = new Vector2(0,0);
		}
		else{
			Vector2 xy = _submarine.getMapPosition();
			_anchor.AnchorOffsetPixels = new Vector2(xy.x,xy.y);

		}



	}
}

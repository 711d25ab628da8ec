/*
 * Renders its object only while the view state is map view and the submarine is not in the detail
 * map; otherwise the renderer stays off.
 */
using UnityEngine;

public class MapShowScale : MonoBehaviour
{
	private Submarine _submarine;
	private ViewStateManager _viewStateManager;
	
	// Use this for initialization
	void Start ()
	{
		_submarine = GameObject.Find ("us_balao").GetComponent<Submarine>();
		_viewStateManager = GameObject.Find ("ViewStateManager").GetComponent<ViewStateManager> ();
		// Hidden from the start, so nothing shows before the first Update makes its check.
		this.gameObject.GetComponent<Renderer>().enabled=false;
	}
	
	// Update is called once per frame
	void Update ()
	{
		ViewStateManager.State state = _viewStateManager.getCurrentState();
		bool inMapView = (state == ViewStateManager.State.MapView);
		bool inDetailedMapView = _submarine.isInDetailMap ();
		if (inMapView && !inDetailedMapView) {
			this.gameObject.GetComponent<Renderer>().enabled=true;
		}
		else{
			this.gameObject.GetComponent<Renderer>().enabled=false;
		}

	}
}

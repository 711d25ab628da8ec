/*
 * Draws the midship background panel in the system view according to the midship status. Outside
 * the system view, and for OK or REPAIRED, the renderer is hidden. WRECKED, FLOODED, DAMAGED and
 * REPAIRING each show a sprite.
 */
using UnityEngine;

public class SystemMidshipBackground : MonoBehaviour {

	private Submarine _submarine;
	private ViewStateManager _viewStateManager;
	private tk2dSprite _sprite;
	private Camera _tk2dCamera;
	private bool _mousePressed;

	// Use this for initialization
	void Start () 
	{
		_submarine = GameObject.Find ("us_balao").GetComponent<Submarine>();
		_viewStateManager = GameObject.Find ("ViewStateManager").GetComponent<ViewStateManager>();
		_sprite = GetComponent<tk2dSprite>();
		_tk2dCamera = GameObject.Find("tk2dCamera").GetComponent<Camera>();
		_mousePressed = false;
		
		// The panel starts hidden, so nothing shows until the first Update has checked the view
		// and the status.
		gameObject.GetComponent<Renderer>().enabled = false;
	}
	
	// Update is called once per frame
	void Update ()
	{
		ViewStateManager.State state = _viewStateManager.getCurrentState();
		bool systemView = (state == ViewStateManager.State.SystemView);
		
		if(systemView)
		{
			Systems.Status status = _submarine.getSystems().getMidShipStatus();
			
			switch(status)
			{
			case Systems.Status.OK:
				gameObject.GetComponent<Renderer>().enabled = false;
				break;
			case Systems.Status.REPAIRED:
				gameObject.GetComponent<Renderer>().enabled = false;
				break;
			case Systems.Status.WRECKED:
				gameObject.GetComponent<Renderer>().enabled = true;
				_sprite.SetSprite("wrecked");
				break;
			case Systems.Status.FLOODED:
				gameObject.GetComponent<Renderer>().enabled = true;
				_sprite.SetSprite("flooded");
				break;
			case Systems.Status.DAMAGED:
				gameObject.GetComponent<Renderer>().enabled = true;
				_sprite.SetSprite("damaged-back");
				break;
			// REPAIRING reuses the DAMAGED background; only the separate text and bar objects
			// distinguish the two states.
			case Systems.Status.REPAIRING:
				gameObject.GetComponent<Renderer>().enabled = true;
				_sprite.SetSprite("damaged-back");
				break;
			}
		}
		else
		{
			gameObject.GetComponent<Renderer>().enabled = false;
		}
	}
}

/*
 * Draws the midship repair progress bar in the system view only while the midship status is
 * DAMAGED or REPAIRING. The repair percent from Systems sets the sprite's right clip edge, so the
 * visible width follows repair progress. Every other status, and any view other than the system
 * view, hides the renderer.
 */
using UnityEngine;

public class SystemMidshipBar : MonoBehaviour {

	private Submarine _submarine;
	private ViewStateManager _viewStateManager;
	private tk2dClippedSprite _sprite;
	private Camera _tk2dCamera;
	private bool _mousePressed;

	// Use this for initialization
	void Start () 
	{
		_submarine = GameObject.Find ("us_balao").GetComponent<Submarine>();
		_viewStateManager = GameObject.Find ("ViewStateManager").GetComponent<ViewStateManager>();
		_sprite = GetComponent<tk2dClippedSprite>();
		// An x of 0 for the top-right clip corner shows none of the sprite width until Update
		// applies the real percent.
		_sprite.clipTopRight = new Vector2(0.0f, 1.0f);
		_tk2dCamera = GameObject.Find("tk2dCamera").GetComponent<Camera>();
		_mousePressed = false;
		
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
			// The percent is read on every system-view frame, even for statuses that keep the bar
			// hidden.
			float percent = _submarine.getSystems().getMidShipRepairPercent();

			switch(status)
			{
			case Systems.Status.OK:
				gameObject.GetComponent<Renderer>().enabled = false;
				break;
			case Systems.Status.REPAIRED:
				gameObject.GetComponent<Renderer>().enabled = false;
				break;
			case Systems.Status.WRECKED:
				gameObject.GetComponent<Renderer>().enabled = false;
				break;
			case Systems.Status.FLOODED:
				gameObject.GetComponent<Renderer>().enabled = false;
				break;
			case Systems.Status.DAMAGED:
				gameObject.GetComponent<Renderer>().enabled = true;
				_sprite.SetSprite("repairing-bar");
				// The percent is taken as 0 to 100. A value of 45 gives a clip x of 0.45, which
				// shows the left 45 percent of the bar.
				_sprite.clipTopRight = new Vector2(percent/100.0f, 1.0f);
				break;
			case Systems.Status.REPAIRING:
				gameObject.GetComponent<Renderer>().enabled = true;
				_sprite.SetSprite("repairing-bar");
				_sprite.clipTopRight = new Vector2(percent/100.0f, 1.0f);
				break;
			}
		}
		else
		{
			gameObject.GetComponent<Renderer>().enabled = false;
		}
	}
}

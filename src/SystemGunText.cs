/*
 * Shows a status caption for the deck gun in the system view and turns a click on it into a
 * repair-priority request. Each frame it reads the view state. Outside the system view the
 * renderer is hidden. Inside it, the deck gun status selects either no caption or one of two
 * sprites. A mouse press is latched in _mousePressed and acted on at release, by comparing the
 * cursor with a box around the caption.
 */
using UnityEngine;

public class SystemGunText : MonoBehaviour {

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
		gameObject.GetComponent<Renderer>().enabled = false;
	}
	
	// Update is called once per frame
	void Update ()
	{
		ViewStateManager.State state = _viewStateManager.getCurrentState();
		bool systemView = (state == ViewStateManager.State.SystemView);

		if (systemView)
		{
			Systems.Status status = _submarine.getSystems().getDeckGunStatus();
		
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
				_sprite.SetSprite("damaged-text");
				break;
			case Systems.Status.REPAIRING:
				gameObject.GetComponent<Renderer>().enabled = true;
				_sprite.SetSprite("repairing-text");
				break;
			}

			// A click counts on release: the first frame with the button down sets the latch, and
			// the first frame with it up clears the latch and runs the hit test.
			if(!_mousePressed && Input.GetMouseButton(0))
			{
				_mousePressed = true;
			}
			else if(_mousePressed && !Input.GetMouseButton(0))
			{
				_mousePressed = false;
				
				Vector3 wp = _tk2dCamera.WorldToScreenPoint(transform.position);
				// Dividing by Screen.height / 720 keeps the box the same share of the screen. On a
				// 1080-high screen the scale is 1.5, so a 105-pixel horizontal offset becomes 70
				// and misses.
				float scale = Screen.height / 720.0f;
				float diffX = (Input.mousePosition.x - wp.x) / scale;
				float diffY = (Input.mousePosition.y - wp.y) / scale;
				
				// A hit needs to be within 70 by 30 reference units of the caption centre, and it
				// also needs isBridgeModePossible to be true.
				if(_submarine.isBridgeModePossible() && Mathf.Abs(diffX) < 70 && Mathf.Abs(diffY) < 30)
				{
					_submarine.getSystems().setDeckGunRepairPriority();
				}
			}
		}
		else
		{
			gameObject.GetComponent<Renderer>().enabled = false;
		}
	}
}

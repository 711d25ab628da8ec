/*
 * Shows the midship status caption in the system view and turns a click on it into a midship
 * repair-priority request. The view state and the status are read each frame. DAMAGED and
 * REPAIRING show their own text sprites, other statuses hide the caption, and any other view hides
 * it too. A press is latched in _mousePressed and acted on at release, when the cursor is tested
 * against a box around the caption's screen position.
 */
using UnityEngine;

public class SystemMidshipText : MonoBehaviour {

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

			// The press is latched on the first frame the button is down and handled on the first
			// frame it is up, so holding the button triggers at most one request.
			if(!_mousePressed && Input.GetMouseButton(0))
			{
				_mousePressed = true;
			}
			else if(_mousePressed && !Input.GetMouseButton(0))
			{
				_mousePressed = false;

				Vector3 wp = _tk2dCamera.WorldToScreenPoint(transform.position);
				// Pixel offsets are turned into 720-high reference units. At a height of 1440 the
				// scale is 2, so 60 pixels counts as 30.
				float scale = Screen.height / 720.0f;
				float diffX = (Input.mousePosition.x - wp.x) / scale;
				float diffY = (Input.mousePosition.y - wp.y) / scale;
				
				// Unlike the deck gun caption, no bridge-mode check applies here; any release
				// inside 70 by 30 units sets the priority.
				if(Mathf.Abs(diffX) < 70 && Mathf.Abs(diffY) < 30)
				{
					_submarine.getSystems().setMidShipRepairPriority();
				}
			}
		}
		else
		{
			gameObject.GetComponent<Renderer>().enabled = false;
		}
	}
}

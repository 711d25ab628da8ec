/*
 * In periscope and UZO views, positions a colored arrow and the target's text line horizontally
 * over the current target, and colors the arrow by fire-control state. It runs in LateUpdate, so
 * its writes to the "Target Info" mesh follow any Update writes in the same frame. It clears that
 * text first, so the text stays empty whenever the view or target check fails. Screen positions
 * are divided by the Screen.height / 720 scale taken once in Start, so offsets are in reference
 * units measured from the screen centre.
 */
using UnityEngine;

public class TargetLeadAngle : MonoBehaviour {

	private ViewStateManager _viewStateManager;
	private Submarine _submarine;
	private float _screenCenter;
	private tk2dSprite _sprite;
	private tk2dCameraAnchor _arrowAnchor;
	private tk2dTextMesh _targetText;
	private tk2dCameraAnchor _targetTextAnchor;
	private float _scale;

	// Use this for initialization
	void Start () 
	{
		_viewStateManager = GameObject.Find ("ViewStateManager").GetComponent<ViewStateManager>();
		gameObject.GetComponent<Renderer>().enabled = false;
		_submarine = GameObject.Find ("us_balao").GetComponent<Submarine>();
		_scale = Screen.height / 720.0f;
		_screenCenter = Screen.width / 2.0f / _scale;
		_sprite = GetComponent<tk2dSprite>();
		_arrowAnchor = _sprite.GetComponent<tk2dCameraAnchor>();
		_targetText = GameObject.Find("Target Info").GetComponent<tk2dTextMesh>();
		_targetTextAnchor = _targetText.GetComponent<tk2dCameraAnchor>();
	}
	
	// Update is called once per frame
	void LateUpdate () 
	{
		_targetText.text = string.Empty;
		_targetText.Commit();

		ViewStateManager.State state = _viewStateManager.getCurrentState();
		bool uzoView = (state == ViewStateManager.State.UZOView);
		bool periscopeView = (state == ViewStateManager.State.PeriscopeView);

		if(!periscopeView && !uzoView)
		{
			gameObject.GetComponent<Renderer>().enabled = false;
			return;
		}

		Transform target = _submarine.getTarget();
		
		if(!target)
		{
			gameObject.GetComponent<Renderer>().enabled = false;
			return;
		}
		
		gameObject.GetComponent<Renderer>().enabled = true;

		Ship shipTarget = target.gameObject.GetComponent<Ship>();
		// Range is taken between map positions rather than world positions and is truncated to
		// whole yards.
		int distYard = (int)(6277.34f * Vector2.Distance(_submarine.getMapPosition(), shipTarget.getMapPosition()));
		int vel = (int)shipTarget.getVelocity();
		int dir = (int)target.eulerAngles.y;
		_targetText.text = shipTarget.getClass();
		_targetText.text += ", " + distYard.ToString() + "yd, " + vel.ToString() + "kts, " + dir.ToString() + "°";
		_targetText.Commit();

		// The renderer was already enabled above, so without a main camera the arrow stays visible
		// at its previous anchor offset.
		if(!Camera.main)
			return;

		Vector3 screenPos = Camera.main.WorldToScreenPoint(target.position) / _scale;
		
		// A negative z means the target is behind the camera, so the arrow is hidden.
		if(screenPos.z < 0)
		{
			gameObject.GetComponent<Renderer>().enabled = false;
			return;
		}

		// The horizontal offset from the screen centre moves both anchors: the arrow is drawn 32
		// units below and the text 70 units below.
		float diffX = screenPos.x - _screenCenter;
		
		_arrowAnchor.AnchorOffsetPixels = new Vector2(diffX, -32.0f);
		_targetTextAnchor.AnchorOffsetPixels = new Vector2(diffX, -70.0f);

		// Red takes precedence over green, and yellow shows only when neither applies.
		if(_submarine.showRedArrowForTorpedo())
			_sprite.SetSprite("target_arrow_red");
		else if(_submarine.isFireSolutionReady())
			_sprite.SetSprite("target_arrow_green");
		else
		{
			_sprite.SetSprite("target_arrow_yellow");
			
			// The yellow arrow blinks on a 500 ms cycle and is visible for the first 250 ms. At
			// Time.time = 1.3 s, 1300 % 500 = 300, so it is hidden.
			int blink = (int)(Time.time * 1000.0f) % 500;
			
			if(blink < 250)
				gameObject.GetComponent<Renderer>().enabled = true;
			else
				gameObject.GetComponent<Renderer>().enabled = false;
		}

		// These range checks come last, so they hide the arrow even during the visible half of the
		// blink. The limit is 340 units in the UZO view and 240 in the periscope view.
		if(uzoView)
		{
			if(Mathf.Abs(diffX) > 340)
				gameObject.GetComponent<Renderer>().enabled = false;
		}
		else if(Mathf.Abs(diffX) > 240)
			gameObject.GetComponent<Renderer>().enabled = false;
	}
}

/*
 * Draws the target-sector marker in map view, anchored to the submarine's target position. It
 * animates from the time the submarine reports the target was set: first a half-second shrink and
 * fade-in, then a brightness pulse that repeats every second.
 */
using UnityEngine;

public class MapTargetSector : MonoBehaviour
{
	private Submarine _submarine;
	private ViewStateManager _viewStateManager;
	private tk2dCameraAnchor _anchor;
	private tk2dSprite _sprite;

	private Vector2 _lastPosition;

	// Use this for initialization
	void Start ()
	{
		_submarine = GameObject.Find ("us_balao").GetComponent<Submarine>();
		_viewStateManager = GameObject.Find ("ViewStateManager").GetComponent<ViewStateManager> ();
		_anchor = GameObject.Find ("Map Target Sector").GetComponent<tk2dCameraAnchor>();
		_sprite = GetComponent<tk2dSprite>();

		_lastPosition = _submarine.getTargetSector ();

		this.gameObject.GetComponent<Renderer>().enabled = false;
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

		Vector2 currentTargetPosition = _submarine.getTargetSector ();

		this.gameObject.GetComponent<Renderer>().enabled = true;

		// Color and scale are reset every frame, so the scale returns to 1 as soon as the intro
		// phase ends.
		_sprite.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		_sprite.scale = new Vector3(1.0f, 1.0f, 1.0f);

		if (currentTargetPosition.x != _lastPosition.x ||
		    currentTargetPosition.y != _lastPosition.y) {

			_lastPosition= new Vector2(currentTargetPosition.x, currentTargetPosition.y);

		}

		float _startTime = _submarine.getTargetSectorSetTime();
		float timeDelta = Time.time - _startTime;


		if (timeDelta < 0.5f)
		{
			// During the first half second, scale falls from 2 to 1 while alpha rises from 0 to 1.
			// For example, at 0.25 s the scale is 1.5 and alpha is 0.5.
			float scale =  2 - 2* timeDelta;
			_sprite.color = new Color(1.0f, 1.0f, 1.0f, 2*timeDelta);
			_sprite.scale = new Vector3(scale, scale, 1.0f);
		}
		else
		{
			// Residual is the number of milliseconds into the current second, so alpha drops from
			// 1 toward 0.5 and jumps back each second. For example, at 2.3 s residual is 300 and
			// alpha is 0.85.
			int residual = (int)(timeDelta * 1000) % 1000;

			float alpha = 1 - (residual/2000.0f);
			_sprite.color = new Color(1.0f, 1.0f, 1.0f, alpha);
		}
		_anchor.AnchorOffsetPixels=new Vector2(currentTargetPosition.x, currentTargetPosition.y);
	}
}

/*
 * Runs the periscope-depth button, which tells the submarine's depth target to go to periscope
 * depth. It is hidden in system view, and in map view unless the submarine reports the detail map;
 * otherwise it follows the GUI flag. Input is ignored while a dialog is open and in system, log or
 * non-detail map view. A click counts when both the press and the release lie within 32 reference
 * units of the button centre on each axis.
 */
using UnityEngine;

public class ButtonPeriscopeDepth : MonoBehaviour
{
	private Camera _tk2dCamera;
	private Submarine _submarine;
	private ViewStateManager _viewStateManager;
	private DialogManager _dialogManager;
	private Session _session;
	private tk2dSprite _sprite;
	private bool _mousePressed;
	private float _mousePressedX;
	private float _mousePressedY;

	private void Start()
	{
		this._tk2dCamera = GameObject.Find("tk2dCamera").GetComponent<Camera>();
		this._submarine = GameObject.Find("us_balao").GetComponent<Submarine>();
		this._viewStateManager = GameObject.Find("ViewStateManager").GetComponent<ViewStateManager>();
		this._dialogManager = GameObject.Find("DialogManager").GetComponent<DialogManager>();
		this._session = GameObject.Find("Session").GetComponent<Session>();
		this._sprite = base.GetComponent<tk2dSprite>();
		this._mousePressed = false;
	}

	private void Update()
	{
		ViewStateManager.State 	currentState  	= this._viewStateManager.getCurrentState();
		bool 					isMapView		= currentState == ViewStateManager.State.MapView;
		bool 					isSystemView	= currentState == ViewStateManager.State.SystemView;
		bool 					isDetailMap		= this._submarine.isInDetailMap();
		// && binds tighter than ||, so this reads as (map view without detail map) or system view.
		if (isMapView && !isDetailMap || isSystemView)
		{
			base.gameObject.GetComponent<Renderer>().enabled = false;
		}
		else
		{
			// The GUI flag is checked only when the view would otherwise show the button. A hidden
			// GUI also ends the frame before any input handling.
			if (!Globals._guiEnabled)
			{
				base.gameObject.GetComponent<Renderer>().enabled = false;
				return;
			}
			base.gameObject.GetComponent<Renderer>().enabled = true;
		}
		if (this._dialogManager.showDialog())
		{
			return;
		}
		// In log view the button stays visible but does nothing.
		bool  isLogView = currentState == ViewStateManager.State.LogView;
		if (isSystemView || isLogView)
		{
			return;
		}
		if (isMapView && !isDetailMap)
		{
			return;
		}
		this._sprite.SetSprite("periscope_depth_button");
		if (!this._mousePressed && Input.GetMouseButton(0))
		{
			this._mousePressed = true;
			this._mousePressedX = Input.mousePosition.x;
			this._mousePressedY = Input.mousePosition.y;
			return;
		}
		if (this._mousePressed && Input.GetMouseButton(0))
		{
			Vector3 screenPoint 		= this._tk2dCamera.WorldToScreenPoint(base.transform.position);
			float invPixelScreenRatio	= Screen.height / 720f;

			float diffX = (this._mousePressedX - screenPoint.x) / invPixelScreenRatio;
			float diffY = (this._mousePressedY - screenPoint.y) / invPixelScreenRatio;
			if (Mathf.Abs(diffX) > 32f || Mathf.Abs(diffY) > 32f)
			{
				return;
			}
			this._sprite.SetSprite("periscope_depth_button_p");
		}
		else if (this._mousePressed && !Input.GetMouseButton(0))
		{
			this._mousePressed = false;

			float MOUSE_POSx			= Input.mousePosition.x;
			float MOUSE_POSy			= Input.mousePosition.y;
			Vector3 screenPoint 		= this._tk2dCamera.WorldToScreenPoint(base.transform.position);
			// The limit is a square of 32 units. A press 20 units right and 30 units down still
			// counts, while 33 units on either axis does not.
			float invPixelScreenRatio	= Screen.height / 720f;

			float diffMP_X				= (this._mousePressedX - screenPoint.x) / invPixelScreenRatio;
			float diffMP_Y				= (this._mousePressedY - screenPoint.y) / invPixelScreenRatio;
			float diffUpX				= (MOUSE_POSx - screenPoint.x) / invPixelScreenRatio;
			float diffUpY				= (MOUSE_POSy - screenPoint.y) / invPixelScreenRatio;

			if (Mathf.Abs(diffUpX) > 32f || Mathf.Abs(diffUpY) > 32f || Mathf.Abs(diffMP_X) > 32f || Mathf.Abs(diffMP_Y) > 32f)
			{
				return;
			}
			this._submarine._depthTarget.setPeriscopeDepth();
		}
		else if (!Input.GetMouseButton(0))
		{
			this._mousePressed = false;
		}
	}
}

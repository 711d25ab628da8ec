/*
 * Shows and drives the fire button, which is visible only in gun view. A press records its start
 * point. On every later frame the button is held and the press began within 50 reference units of
 * the centre, fireGun is called, so holding it asks the submarine to fire each frame. Releasing
 * only clears the press state.
 */
using UnityEngine;

public class ButtonGunFire : MonoBehaviour
{
	private Camera _tk2dCamera;
	private Submarine _submarine;
	private ViewStateManager _viewStateManager;
	private DialogManager _dialogManager;
	private tk2dSprite _sprite;
	private bool _mousePressed;
	private float _mousePressedX;
	private float _mousePressedY;

	private void Start()
	{
		this._sprite = base.GetComponent<tk2dSprite>();
		this._mousePressed = false;
		this._submarine = GameObject.Find("us_balao").GetComponent<Submarine>();
		this._tk2dCamera = GameObject.Find("tk2dCamera").GetComponent<Camera>();
		this._viewStateManager = GameObject.Find("ViewStateManager").GetComponent<ViewStateManager>();
		this._dialogManager = GameObject.Find("DialogManager").GetComponent<DialogManager>();
	}

	private void Update()
	{
		ViewStateManager.State  currentState    = this._viewStateManager.getCurrentState();
		bool 					isGun          	= currentState == ViewStateManager.State.GunView;
		// Hiding the renderer outside gun view also stops press tracking, because the method
		// returns before it reads the mouse.
		if (!isGun)
		{
			base.gameObject.GetComponent<Renderer>().enabled = false;
			return;
		}
		base.gameObject.GetComponent<Renderer>().enabled = true;
		this._sprite.SetSprite("button_fire_red");
		if (this._dialogManager.showDialog())
		{
			return;
		}
		// The frame that starts a press only records its position; firing begins on the next frame
		// the button is held.
		if (!this._mousePressed && Input.GetMouseButton(0))
		{
			this._mousePressed = true;
			this._mousePressedX = Input.mousePosition.x;
			this._mousePressedY = Input.mousePosition.y;
			return;
		}
		if (this._mousePressed && Input.GetMouseButton(0))
		{
			
			Vector3 screenPoint 		= this._tk2dCamera.WorldToScreenPoint( transform.position );
			// The limit is 50 units in a 720-high reference frame. On a 1080-high screen the ratio
			// is 1.5, so a press may land up to 75 pixels from the centre.
			float invPixelScreenRatio	= Screen.height / 720f;

			float diffX = (this._mousePressedX - screenPoint.x) / invPixelScreenRatio;
			float diffY = (this._mousePressedY - screenPoint.y) / invPixelScreenRatio;
			if (Mathf.Abs(diffX) > 50f || Mathf.Abs(diffY) > 50f)
			{
				return;
			}
			this._sprite.SetSprite("button_fire_red_p");
			this._submarine.fireGun();
		}
		else if (this._mousePressed && !Input.GetMouseButton(0))
		{
			this._mousePressed = false;


			float MOUSE_POSx			= Input.mousePosition.x;
			float MOUSE_POSy			= Input.mousePosition.y;

			Vector3  screenPoint        = this._tk2dCamera.WorldToScreenPoint(base.transform.position);
			float invPixelScreenRatio	= Screen.height / 720f;

			float diffMP_X				= (this._mousePressedX - screenPoint.x) / invPixelScreenRatio	;
			float diffMP_Y				= (this._mousePressedY - screenPoint.y) / invPixelScreenRatio	;
			float diffUpX				= (MOUSE_POSx - screenPoint.x) / invPixelScreenRatio			;
			float diffUpY				= (MOUSE_POSy - screenPoint.y) / invPixelScreenRatio			;

			if ( Mathf.Abs(diffUpX) > 50f || Mathf.Abs(diffUpY) > 50f || Mathf.Abs(diffMP_X) > 50f || Mathf.Abs(diffMP_Y) > 50f)
			{
				return;
			}
		}
		else if (!Input.GetMouseButton(0))
		{
			this._mousePressed = false;
		}
	}
}

using UnityEngine;

/// <summary>
/// A button that switches to a view, in ButtonOuterView's way: hidden while the GUI is off, inert
/// while a dialog shows, and fired only if both the press and the release fall within its area.
/// </summary>
public abstract class ButtonSwitchView : MonoBehaviour
{
	private Camera _tk2dCamera;
	private ViewStateManager _viewStateManager;
	private DialogManager _dialogManager;
	private tk2dSprite _sprite;
	private bool _mousePressed;
	private float _mousePressedX;
	private float _mousePressedY;

	protected void Start()
	{
		this._viewStateManager		= GameObject.Find("ViewStateManager").GetComponent<ViewStateManager>();
		this._dialogManager 		= GameObject.Find("DialogManager").GetComponent<DialogManager>();
		this._tk2dCamera 			= GameObject.Find("tk2dCamera").GetComponent<Camera>();
		this._sprite 				= base.GetComponent<tk2dSprite>();
		this._mousePressed 			= false;

	}

	protected void Update()
	{
		// Hidden and inert whenever the GUI is globally disabled.
		if (!Globals._guiEnabled)
		{
			base.gameObject.GetComponent<Renderer>().enabled = false;
			return;
		}
		base.gameObject.GetComponent<Renderer>().enabled = true;
		this._sprite.SetSprite(getSpriteName());
		// Ignores input while any dialog is shown.
		if (this._dialogManager.showDialog())
		{
			return;
		}
		// Records the press position and returns, so the pressed sprite starts on the next frame.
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

			// Hit area is 35 by 25 reference units on each side of the button centre.
			if (Mathf.Abs(diffX) > 35f || Mathf.Abs(diffY) > 25f)
			{
				return;
			}
			this._sprite.SetSprite(getSpriteName() + "_p");
		}
		else if (this._mousePressed && !Input.GetMouseButton(0))
		{
			this._mousePressed = false;

			float MOUSE_POSx			= Input.mousePosition.x;
			float MOUSE_POSy			= Input.mousePosition.y;
			Vector3 screenPoint 		= this._tk2dCamera.WorldToScreenPoint(base.transform.position);
			float invPixelScreenRatio	= Screen.height / 720f;

			float diffMP_X				= (this._mousePressedX - screenPoint.x) / invPixelScreenRatio	;
			float diffMP_Y				= (this._mousePressedY - screenPoint.y) / invPixelScreenRatio	;
			float diffUpX				= (MOUSE_POSx - screenPoint.x) / invPixelScreenRatio			;
			float diffUpY				= (MOUSE_POSy - screenPoint.y) / invPixelScreenRatio			;

			// Both the press and the release must lie inside the area before the view switches.
			if (Mathf.Abs(diffUpX) > 35f || Mathf.Abs(diffUpY) > 25f || Mathf.Abs(diffMP_X) > 35f || Mathf.Abs(diffMP_Y) > 25f)
			{
				return;
			}
			switchView(this._viewStateManager);
		}
		else if (!Input.GetMouseButton(0))
		{
			this._mousePressed = false;
		}
	}

	/// <summary>
	/// The sprite shown; "_p" is added to it while pressed.
	/// </summary>
	protected abstract string getSpriteName();

	protected abstract void switchView(ViewStateManager viewStateManager);
}

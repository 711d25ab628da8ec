/*
 * Runs the deck-gun button, which switches to gun view on a completed click. The disabled sprite
 * shows when bridge mode is unavailable or the destroyed outer view is shown. A press is recorded
 * on its first frame, and the pressed sprite shows while the button is held. switchGunView runs
 * only if both the press and the release fall within 35 by 25 reference units of the button
 * centre.
 */
using UnityEngine;

public class ButtonGunView : MonoBehaviour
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
		this._submarine = GameObject.Find("us_balao").GetComponent<Submarine>();
		this._viewStateManager = GameObject.Find("ViewStateManager").GetComponent<ViewStateManager>();
		this._dialogManager = GameObject.Find("DialogManager").GetComponent<DialogManager>();
		this._tk2dCamera = GameObject.Find("tk2dCamera").GetComponent<Camera>();
		this._sprite = base.GetComponent<tk2dSprite>();
		this._mousePressed = false;
	}

	private void Update()
	{
		// Checked before the dialog test, so the disabled look shows even while a dialog is open.
		bool isBridgePossible = this._submarine.isBridgeModePossible();
		if (!isBridgePossible || this._submarine.isDestroyedShowOuterView())
		{
			this._sprite.SetSprite("button_deckgun_d");
			return;
		}
		this._sprite.SetSprite("button_deckgun");

		if (this._dialogManager.showDialog())
		{
			return;
		}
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
			if (Mathf.Abs(diffX) > 35f || Mathf.Abs(diffY) > 25f)
			{
				return;
			}
			this._sprite.SetSprite("button_deckgun_p");
		}
		else if (this._mousePressed && !Input.GetMouseButton(0))
		{
			this._mousePressed 			= false;

			float MOUSE_POSx			= Input.mousePosition.x;
			float MOUSE_POSy			= Input.mousePosition.y;

			Vector3 screenPoint 		= this._tk2dCamera.WorldToScreenPoint(base.transform.position);
			// Both the press point and the release point are tested. A press 10 units right of
			// centre that is released 40 units right fails, because 40 exceeds 35.
			float invPixelScreenRatio	= Screen.height / 720f;
			float diffMP_X				= (this._mousePressedX - screenPoint.x) / invPixelScreenRatio;
			float diffMP_Y				= (this._mousePressedY - screenPoint.y) / invPixelScreenRatio;
			float diffUpX				= (MOUSE_POSx - screenPoint.x) / invPixelScreenRatio;
			float diffUpY				= (MOUSE_POSy - screenPoint.y) / invPixelScreenRatio;
			if (Mathf.Abs(diffUpX) > 35f || Mathf.Abs(diffUpY) > 25f || Mathf.Abs(diffMP_X) > 35f || Mathf.Abs(diffMP_Y) > 25f)
			{
				return;
			}
			this._viewStateManager.switchGunView();
		}
		else if (!Input.GetMouseButton(0))
		{
			this._mousePressed = false;
		}
	}
}

/*
 * Runs the on-screen bridge button as a press-and-release gesture. The disabled sprite shows when
 * the submarine cannot enter bridge mode or shows its destroyed outer view. Otherwise the first
 * frame of a press is recorded, and the pressed sprite shows while the press began over the
 * button. switchBridgeView is called only when both the press and the release points lie inside
 * the button area.
 */
using UnityEngine;

public class ButtonBridgeView : MonoBehaviour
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
		if (!this._submarine.isBridgeModePossible() || this._submarine.isDestroyedShowOuterView())
		{
			this._sprite.SetSprite("button_bridge_d");
			return;
		}
		this._sprite.SetSprite("button_bridge");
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
			Vector3 screenPoint = this._tk2dCamera.WorldToScreenPoint(base.transform.position);

			// Offsets are converted to a 720-pixel-high reference, so the hit area reaches 35
			// units either side horizontally and 25 vertically. On a 1440-high screen, a press 60
			// pixels right of centre becomes 30 units and still counts.
			float invPixelScreenRatio	= Screen.height / 720f;

			float diffX = (this._mousePressedX - screenPoint.x) / invPixelScreenRatio;
			float diffY = (this._mousePressedY - screenPoint.y) / invPixelScreenRatio;
			if (Mathf.Abs(diffX) > 35f || Mathf.Abs(diffY) > 25f)
			{
				return;
			}
			this._sprite.SetSprite("button_bridge_p");
		}
		else if (this._mousePressed && !Input.GetMouseButton(0))
		{
			this._mousePressed = false;

			float mouseUpX = Input.mousePosition.x;
			float mouseUpY = Input.mousePosition.y;
			Vector3 screenPoint = this._tk2dCamera.WorldToScreenPoint(base.transform.position);
			float invPixelScreenRatio	= Screen.height / 720f;
			
			float diffX			= (this._mousePressedX - screenPoint.x) / invPixelScreenRatio	;
			float diffY			= (this._mousePressedY - screenPoint.y) / invPixelScreenRatio	;
			float diffUpX		= (mouseUpX - screenPoint.x) / invPixelScreenRatio				;
			float diffUpY		= (mouseUpY - screenPoint.y) / invPixelScreenRatio				;
			if (Mathf.Abs(diffUpX) > 35f || Mathf.Abs(diffUpY) > 25f || Mathf.Abs(diffX) > 35f || Mathf.Abs(diffY) > 25f)
			{
				return;
			}
			// Reached only on the release that ends a press. Both the press and the release lay
			// inside the area, so dragging out and back in still counts.
			this._viewStateManager.switchBridgeView();
		}
		else if (!Input.GetMouseButton(0))
		{
			this._mousePressed = false;
		}
	}
}

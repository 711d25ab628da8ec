/*
 * Runs the in-game menu button. It is hidden when the GUI flag is off or the system view is shown.
 * It ignores input while any dialog other than the in-game menu is open. A click whose press and
 * release both land within 35 by 25 reference units of its centre requests the in-game menu
 * dialog, toggles the dialog and sets time warp back to 1.
 */
using UnityEngine;

public class ButtonMenu : MonoBehaviour
{
	private Camera _tk2dCamera;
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
		this._viewStateManager = GameObject.Find("ViewStateManager").GetComponent<ViewStateManager>();
		this._dialogManager = GameObject.Find("DialogManager").GetComponent<DialogManager>();
		this._session = GameObject.Find("Session").GetComponent<Session>();
		this._sprite = base.GetComponent<tk2dSprite>();
		this._mousePressed = false;
	}

	private void Update()
	{
		if (!Globals._guiEnabled)
		{
			base.gameObject.GetComponent<Renderer>().enabled = false;
			return;
		}
		base.gameObject.GetComponent<Renderer>().enabled = true;
		ViewStateManager.State currentState = this._viewStateManager.getCurrentState();
		bool  isSystemView = currentState == ViewStateManager.State.SystemView;
		if (isSystemView)
		{
			base.gameObject.GetComponent<Renderer>().enabled = false;
			return;
		}
		base.gameObject.GetComponent<Renderer>().enabled = true;
		bool  showDialog = this._dialogManager.showDialog();
		// While the in-game menu itself is open, the button keeps handling input, so it can still
		// be clicked while that menu is shown.
		if (showDialog)
		{
			DialogManager.State  dialogState = this._dialogManager.getCurrentState();
			if (dialogState != DialogManager.State.MENU_IN_GAME)
			{
				return;
			}
		}
		this._sprite.SetSprite("button_menu");
		// The first frame of a press only stores its screen position in pixels. Later frames
		// compare it with the button's projected centre.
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
			
			float diffX					= (this._mousePressedX - screenPoint.x) / invPixelScreenRatio;
			float diffY					= (this._mousePressedY - screenPoint.y) / invPixelScreenRatio;

			if (Mathf.Abs(diffX) > 35f || Mathf.Abs(diffY) > 25f)
			{
				return;
			}
			this._sprite.SetSprite("button_menu_p");
		}
		else if (this._mousePressed && !Input.GetMouseButton(0))
		{
			this._mousePressed = false;

			float MOUSE_POSx			= Input.mousePosition.x;
			float MOUSE_POSy			= Input.mousePosition.y;
			Vector3 screenPoint         = this._tk2dCamera.WorldToScreenPoint(base.transform.position);
			// Dividing pixel offsets by this ratio gives 720-high reference units. On a 720-high
			// screen the ratio is 1, so offsets are used unchanged.
			float invPixelScreenRatio	= Screen.height / 720f;

			float diffMP_X				= (this._mousePressedX - screenPoint.x) / invPixelScreenRatio;
			float diffMP_Y				= (this._mousePressedY - screenPoint.y) / invPixelScreenRatio;
			float diffUpX				= (MOUSE_POSx - screenPoint.x) / invPixelScreenRatio;
			float diffUpY				= (MOUSE_POSy - screenPoint.y) / invPixelScreenRatio;

			if (Mathf.Abs(diffUpX) > 35f || Mathf.Abs(diffUpY) > 25f || Mathf.Abs(diffMP_X) > 35f || Mathf.Abs(diffMP_Y) > 25f)
			{
				return;
			}
			this._dialogManager.requestState(DialogManager.State.MENU_IN_GAME);
			this._dialogManager.switchDialogOnOff();
			// Time warp drops to 1 on every completed click of this button.
			this._session.setTimeWarp(1);
		}
		else if (!Input.GetMouseButton(0))
		{
			this._mousePressed = false;
		}
	}
}

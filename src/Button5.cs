/*
 * Keeps the fifth menu button on the empty-slot sprite in every handled state and follows mouse
 * presses the way the other menu buttons do, with no pressed sprite and no action. When no dialog
 * is open, a press is recorded on its first frame. Held frames and the release frame rerun the hit
 * test against 180 units left or right and 35 up or down of the centre, and the release clears
 * _mousePressed.
 */
using UnityEngine;

public class Button5 : MonoBehaviour {

	// ######################################################################
	// PUBLIC
	// ######################################################################

	public Camera _tk2dCamera;

	// ######################################################################
	// PRIVATE
	// ######################################################################

	private tk2dSprite _sprite;

	private ButtonStates _buttonStates;

	private DialogManagerInMenu _dialogManager;

	private bool _mousePressed;
	private float _mousePressedX;
	private float _mousePressedY;

	// ######################################################################

	private void Start () {

		_sprite = GetComponent<tk2dSprite> ();

		_buttonStates = GameObject.Find ("ButtonStates").GetComponent<ButtonStates> ();

		_dialogManager = GameObject.Find ("DialogManager").GetComponent<DialogManagerInMenu> ();

		_mousePressed = false;
	}

	// ######################################################################

	private void Update () {

		ButtonStates.State state = _buttonStates.getCurrentState ();

		// All four handled states set the same sprite, which ButtonStates also sets in its Awake
		// before any Update here.
		switch (state) {

		case ButtonStates.State.MAIN: 
			_sprite.SetSprite ("button_empty_slot");
			break;

		case ButtonStates.State.CHANGE_TO_PLAY_1:
			_sprite.SetSprite ("button_empty_slot");
			break;

		case ButtonStates.State.CHANGE_TO_MAIN_1:
			_sprite.SetSprite ("button_empty_slot");
			break;

		case ButtonStates.State.PLAY:
			_sprite.SetSprite ("button_empty_slot");
			break;
		}

		// ############################

		if (_dialogManager.showDialog ())
			return;

		// ############################

		if (!_mousePressed && Input.GetMouseButton (0)) {
			// The starting point is kept so the release frame can test where the press began.
			_mousePressed = true;
			_mousePressedX = Input.mousePosition.x;
			_mousePressedY = Input.mousePosition.y;
			return;
		}

		if (_mousePressed && Input.GetMouseButton (0)) {
			Vector3 pos = _tk2dCamera.WorldToScreenPoint (transform.position);
			float h = ((float)Screen.height) / 720;
			float diffX = (_mousePressedX - pos.x) / h;
			float diffY = (_mousePressedY - pos.y) / h;
			// The result of this test only decides whether the method returns early; nothing
			// follows it in this branch.
			if (Mathf.Abs (diffX) > 180 || Mathf.Abs (diffY) > 35) return;

		} else
		if (_mousePressed && !Input.GetMouseButton (0)) {
			// Cleared before the hit test, so the press ends even when the release lands outside
			// the box.
			_mousePressed = false;
			float x = Input.mousePosition.x;
			float y = Input.mousePosition.y;
			Vector3 pos = _tk2dCamera.WorldToScreenPoint (transform.position);
			float h = ((float)Screen.height) / 720;
			float diffX = (_mousePressedX - pos.x) / h;
			float diffY = (_mousePressedY - pos.y) / h;
			float diffUpX = (x - pos.x) / h;
			float diffUpY = (y - pos.y) / h;
			// As in the held branch, passing the test leads to no further step.
			if (Mathf.Abs (diffUpX) > 180 || Mathf.Abs (diffUpY) > 35 || Mathf.Abs (diffX) > 180 || Mathf.Abs (diffY) > 35) return;

		} else 
		if (!Input.GetMouseButton (0)) {
			// Reached when no press is being tracked and the button is up.
			_mousePressed = false;
		}
			
	}

}

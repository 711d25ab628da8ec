/*
 * Runs the button that reads about on the main screen and back on the play screen, picking its
 * sprite each frame from the shared ButtonStates current state. When no dialog is open, a mouse
 * press is stored on its first frame. Held frames within 180 units left or right and 35 up or down
 * of the centre show the pressed sprite, and a release with both ends in that box acts. In MAIN it
 * opens the about dialog; in PLAY it requests CHANGE_TO_MAIN_1 over one second, sliding the
 * buttons out and back in as the main set.
 */
using UnityEngine;

public class Button4 : MonoBehaviour {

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

	private void Update () {

		// The state is read before the dialog check, so the face stays right even while a dialog
		// blocks input.
		ButtonStates.State state = _buttonStates.getCurrentState ();

		switch (state) {

		case ButtonStates.State.MAIN: 
			_sprite.SetSprite ("button_about");
			break;

		case ButtonStates.State.CHANGE_TO_PLAY_1:
			_sprite.SetSprite ("button_back");
			break;

		case ButtonStates.State.CHANGE_TO_MAIN_1:
			_sprite.SetSprite ("button_about");
			break;

		case ButtonStates.State.PLAY:
			_sprite.SetSprite ("button_back");
			break;

		}

		// ############################

		if (_dialogManager.showDialog ())
			return;

		// ############################

		if (!_mousePressed && Input.GetMouseButton (0)) {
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
			// Offsets beyond 180 horizontally or 35 vertically, in 720-high units, leave the
			// normal sprite shown for this frame.
			if (Mathf.Abs (diffX) > 180 || Mathf.Abs (diffY) > 35) return;

			switch (state) {

			case ButtonStates.State.MAIN: 
				_sprite.SetSprite ("button_about_p");
				break;

			case ButtonStates.State.PLAY:
				_sprite.SetSprite ("button_back_p");
				break;

			}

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
			if (Mathf.Abs (diffUpX) > 180 || Mathf.Abs (diffUpY) > 35 || Mathf.Abs (diffX) > 180 || Mathf.Abs (diffY) > 35) return;

			switch (state) {

			case ButtonStates.State.MAIN: 
				_dialogManager.requestState (DialogManagerInMenu.State.MENU_ABOUT);
				_dialogManager.switchDialogOnOff ();
				break;

			case ButtonStates.State.PLAY:
				// One second in total: ButtonStates spends half of it sliding the buttons out and
				// half sliding them back in. Escape in PLAY asks for the same state with the
				// default one second.
				_buttonStates.requestState (ButtonStates.State.CHANGE_TO_MAIN_1, 1);
				break;

			}

		} else 
		if (!Input.GetMouseButton (0)) {
			_mousePressed = false;
		}
			
	}

}

/*
 * Drives the button that shows medals on the main screen and training battle on the play screen.
 * It switches its sprite from the shared ButtonStates current state and acts on a mouse press and
 * release inside its box. Unless a dialog is open, a press is recorded on its first frame and
 * shows the pressed sprite while held. On release both points are checked before acting. In MAIN
 * the release opens the medals dialog; in PLAY it starts a fresh training battle and begins the
 * 1.5-second slide to WAR_PATROL.
 */
using UnityEngine;

public class Button3 : MonoBehaviour {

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

		// Read once per frame, so the sprite and the release action both see the same state.
		ButtonStates.State state = _buttonStates.getCurrentState ();

		switch (state) {

		case ButtonStates.State.MAIN: 
			_sprite.SetSprite ("button_medals");
			break;

		case ButtonStates.State.CHANGE_TO_PLAY_1:
			_sprite.SetSprite ("button_training_battle");
			break;

		case ButtonStates.State.CHANGE_TO_MAIN_1:
			_sprite.SetSprite ("button_medals");
			break;

		case ButtonStates.State.PLAY:
			_sprite.SetSprite ("button_training_battle");
			break;
		}

		// ############################

		if (_dialogManager.showDialog ())
			return;

		// ############################

		if (!_mousePressed && Input.GetMouseButton (0)) {
			// Reached only when no dialog is open, so a press over an open dialog is never
			// recorded. The first held frame stores the start point and returns.
			_mousePressed = true;
			_mousePressedX = Input.mousePosition.x;
			_mousePressedY = Input.mousePosition.y;
			return;
		}

		if (_mousePressed && Input.GetMouseButton (0)) {
			Vector3 pos = _tk2dCamera.WorldToScreenPoint (transform.position);
			// At 480 pixels high, h is about 0.667, so a press 100 screen pixels above the centre
			// counts as 150 and falls outside the 35 limit.
			float h = ((float)Screen.height) / 720;
			float diffX = (_mousePressedX - pos.x) / h;
			float diffY = (_mousePressedY - pos.y) / h;
			if (Mathf.Abs (diffX) > 180 || Mathf.Abs (diffY) > 35) return;

			switch (state) {

			case ButtonStates.State.MAIN: 
				_sprite.SetSprite ("button_medals_p");
				break;

			case ButtonStates.State.PLAY:
				_sprite.SetSprite ("button_training_battle_p");
				break;

			}

		} else
		if (_mousePressed && !Input.GetMouseButton (0)) {
			_mousePressed = false;
			float x = Input.mousePosition.x;
			float y = Input.mousePosition.y;
			Vector3 pos = _tk2dCamera.WorldToScreenPoint (transform.position);
			float h = ((float)Screen.height) / 720;
			float diffX = (_mousePressedX - pos.x) / h;
			float diffY = (_mousePressedY - pos.y) / h;
			float diffUpX = (x - pos.x) / h;
			float diffUpY = (y - pos.y) / h;
			// A release counts only if both where the press began and where it ended lie inside
			// the box.
			if (Mathf.Abs (diffUpX) > 180 || Mathf.Abs (diffUpY) > 35 || Mathf.Abs (diffX) > 180 || Mathf.Abs (diffY) > 35) return;

			switch (state) {

			case ButtonStates.State.MAIN: 
				_dialogManager.requestState (DialogManagerInMenu.State.MENU_MEDALS);
				_dialogManager.switchDialogOnOff ();
				break;

			case ButtonStates.State.PLAY:
				// Training always starts a new game, never a saved one, whatever Preferences
				// holds.
				GameData._instance._shallLoadPreviousGame = false;
				GameData._instance._isTrainingBattle = true;
				// Same 1.5-second slide-out as the continue button; only the training flag
				// differs.
				_buttonStates.requestState (ButtonStates.State.CHANGE_TO_WAR_PATROL, 1.5f);
				break;

			}

		} else 
		if (!Input.GetMouseButton (0)) {
			_mousePressed = false;
		}
			
	}

}

/*
 * Shows the settings or continue face of one menu button according to the shared ButtonStates, and
 * turns a mouse press and release on it into an action. Each Update first sets the normal sprite,
 * then, unless a dialog is open, runs a press tracker. The first held frame records where the
 * press began, later held frames swap in the pressed sprite, and the release frame fires the
 * action. In MAIN the action opens the options dialog; in PLAY it sets the game-start flags and
 * starts the 1.5-second slide to WAR_PATROL.
 */
using UnityEngine;

public class Button2 : MonoBehaviour {

	// ######################################################################
	// PUBLIC
	// ######################################################################

	public Camera _tk2dCamera;

	// ######################################################################
	// PRIVATE
	// ######################################################################

	private tk2dSprite _sprite;

	/// <summary>
	/// Looked up by object name in Start. Its current state, not the requested one, decides both
	/// the sprite and the action.
	/// </summary>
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

		// Only four states set a sprite; in CHANGE_TO_PLAY_2, CHANGE_TO_MAIN_2 and the rest, the
		// last sprite set stays. ButtonStates makes CHANGE_TO_PLAY_1 or CHANGE_TO_MAIN_1 current
		// only halfway through a slide, when every offset is reset to 820, so the face changes
		// then.
		switch (state) {

		case ButtonStates.State.MAIN: 
			_sprite.SetSprite ("button_settings");
			break;

		case ButtonStates.State.CHANGE_TO_PLAY_1:
			_sprite.SetSprite ("button_continue");
			break;

		case ButtonStates.State.CHANGE_TO_MAIN_1:
			_sprite.SetSprite ("button_settings");
			break;

		case ButtonStates.State.PLAY:
			_sprite.SetSprite ("button_continue");
			break;

		}

		// ############################

		if (_dialogManager.showDialog ())
			return;

		// ############################

		if (!_mousePressed && Input.GetMouseButton (0)) {
			// Only the start point is stored here; returning means the hit box is first tested on
			// the next frame.
			_mousePressed = true;
			_mousePressedX = Input.mousePosition.x;
			_mousePressedY = Input.mousePosition.y;
			return;
		}

		if (_mousePressed && Input.GetMouseButton (0)) {
			Vector3 pos = _tk2dCamera.WorldToScreenPoint (transform.position);
			// Offsets are scaled to a 720-pixel-high layout, so the 180 by 35 hit box is the same
			// on any screen. At 1080 pixels high, h is 1.5 and a press 270 pixels right of centre
			// gives diffX of 180.
			float h = ((float)Screen.height) / 720;
			float diffX = (_mousePressedX - pos.x) / h;
			float diffY = (_mousePressedY - pos.y) / h;
			// The test uses where the press began, not where the pointer is now, so dragging away
			// while held keeps the pressed face.
			if (Mathf.Abs (diffX) > 180 || Mathf.Abs (diffY) > 35) return;

			switch (state) {

			// Only MAIN and PLAY have a pressed face, so a press during a transition state shows
			// none.
			case ButtonStates.State.MAIN: 
				_sprite.SetSprite ("button_settings_p");
				break;

			case ButtonStates.State.PLAY:
				_sprite.SetSprite ("button_continue_p");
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
			// Both the press point and the release point must lie inside the box. A press that
			// starts on the button and ends elsewhere does nothing.
			if (Mathf.Abs (diffUpX) > 180 || Mathf.Abs (diffUpY) > 35 || Mathf.Abs (diffX) > 180 || Mathf.Abs (diffY) > 35) return;

			switch (state) {

			case ButtonStates.State.MAIN: 
				_dialogManager.requestState (DialogManagerInMenu.State.MENU_OPTIONS);
				_dialogManager.switchDialogOnOff ();
				break;

			case ButtonStates.State.PLAY:
				// The flag is written both ways, so its earlier value never carries over into this
				// start.
				if (Preferences._instance._isSavedGameAvailable) {
					GameData._instance._shallLoadPreviousGame = true;
				} else {
					GameData._instance._shallLoadPreviousGame = false;
				}
				GameData._instance._isTrainingBattle = false;
				// 1.5 seconds is the whole slide-out time for CHANGE_TO_WAR_PATROL, after which
				// ButtonStates loads the patrol scene.
				_buttonStates.requestState (ButtonStates.State.CHANGE_TO_WAR_PATROL, 1.5f);
				break;

			}

		} else 
		if (!Input.GetMouseButton (0)) {
			_mousePressed = false;
		}
			
	}

}

/*
 * A menu slot that sets its sprite from the ButtonStates page every frame, then, unless a menu
 * dialog is open, follows one mouse press. The first frame of a press only records where it went
 * down, later held frames show the pressed sprite, and the release frame asks ButtonStates to move
 * toward the play page. A tap counts only when both the press and the release lie within 180 by 35
 * reference units of the button's screen centre. That is why Player.click presses twice before it
 * releases.
 */
using UnityEngine;

/// <summary>
/// Menu slot that shows play on the home page and opens the play page on a tap; on the play page it
/// shows an empty slot and starts nothing.
/// </summary>
public class Button1 : MonoBehaviour {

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

		// The sprite is chosen before the dialog check, so the slot keeps following page changes
		// while a dialog is open.
		ButtonStates.State state = _buttonStates.getCurrentState ();

		switch (state) {

		case ButtonStates.State.MAIN: 
			_sprite.SetSprite ("button_play");
			break;

		case ButtonStates.State.CHANGE_TO_PLAY_1:
			_sprite.SetSprite ("button_empty_slot");
			break;

		case ButtonStates.State.CHANGE_TO_MAIN_1:
			_sprite.SetSprite ("button_play");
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
			_mousePressed = true;
			_mousePressedX = Input.mousePosition.x;
			_mousePressedY = Input.mousePosition.y;
			// Returning here leaves the pressed sprite for the next held frame, when the press
			// position is first tested against the area.
			return;
		}

		if (_mousePressed && Input.GetMouseButton (0)) {
			Vector3 pos = _tk2dCamera.WorldToScreenPoint (transform.position);
			// Offsets are measured in units of a 720-high screen: at 720 pixels h is 1, and at
			// 1080 pixels h is 1.5, so 270 pixels count as 180.
			float h = ((float)Screen.height) / 720;
			float diffX = (_mousePressedX - pos.x) / h;
			float diffY = (_mousePressedY - pos.y) / h;
			// A press that starts outside the area keeps the normal sprite for as long as it is
			// held.
			if (Mathf.Abs (diffX) > 180 || Mathf.Abs (diffY) > 35) return;

			switch (state) {

			case ButtonStates.State.MAIN: 
				_sprite.SetSprite ("button_play_p");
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
			// Releasing outside the area, or starting the press outside it, cancels the tap with
			// nothing requested.
			if (Mathf.Abs (diffUpX) > 180 || Mathf.Abs (diffUpY) > 35 || Mathf.Abs (diffX) > 180 || Mathf.Abs (diffY) > 35) return;

			switch (state) {

			case ButtonStates.State.MAIN: 
				_buttonStates.requestState (ButtonStates.State.CHANGE_TO_PLAY_1, 1);
				break;

			}

		} else 
		if (!Input.GetMouseButton (0)) {
			// Clears the flag when the button is up and no press was being followed.
			_mousePressed = false;
		}
			
	}

}

/*
 * Radio button that selects easy difficulty. Each frame it shows the checked sprite when
 * Preferences holds EASY and the plain one otherwise. A mouse press and release both within 35
 * units of its centre, in 720-high screen units, sets EASY and saves the preferences. The press is
 * tracked across frames as in the menu buttons: the start point is recorded on the first held
 * frame, and both ends are tested on release.
 */
using UnityEngine;

public class DialogInMenuButtonDifficultyEasy : MonoBehaviour {

	// ######################################################################
	// PRIVATE
	// ######################################################################

	private Camera _tk2dCamera;

	private tk2dSprite _sprite;

	private bool _mousePressed;
	private float _mousePressedX;
	private float _mousePressedY;

	// ######################################################################

	private void Start () {

		_sprite = GetComponent<tk2dSprite> ();

		_mousePressed = false;

		// The camera is found by object name in Start, not assigned from outside.
		_tk2dCamera = GameObject.Find ("tk2dCamera").GetComponent<Camera> ();

		// Drawn at 80 percent opacity.
		_sprite.color = new Color(1,1,1,0.8f);
	}

	private void Update () {

		// Read every frame, so the check mark follows any change to the stored difficulty.
		Preferences.Difficulty difficulty = Preferences._instance._difficulty;
		if (difficulty == Preferences.Difficulty.EASY) {
			_sprite.SetSprite ("button_radio_check_checked");
		} else {
			_sprite.SetSprite ("button_radio_check");
		}

		// ####################################################################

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
			// Square box: 35 units each way, 70 by 70 in the 720-high layout.
			if (Mathf.Abs (diffX) > 35 || Mathf.Abs (diffY) > 35) return;

		} else
		if (_mousePressed && !Input.GetMouseButton (0)) {
			// This button has no open-dialog check; it reacts to any press inside its box.
			_mousePressed = false;
			float x = Input.mousePosition.x;
			float y = Input.mousePosition.y;
			Vector3 pos = _tk2dCamera.WorldToScreenPoint (transform.position);
			float h = ((float)Screen.height) / 720;
			float diffX = (_mousePressedX - pos.x) / h;
			float diffY = (_mousePressedY - pos.y) / h;
			float diffUpX = (x - pos.x) / h;
			float diffUpY = (y - pos.y) / h;
			if (Mathf.Abs (diffUpX) > 35 || Mathf.Abs (diffUpY) > 35 || Mathf.Abs (diffX) > 35 || Mathf.Abs (diffY) > 35) return;

			Preferences._instance._difficulty = Preferences.Difficulty.EASY;
			// Saved right after the value is set, on the same release.
			Preferences._instance.save (false);

		} else 
		if (!Input.GetMouseButton (0)) {
			_mousePressed = false;
		}
			
	}

}

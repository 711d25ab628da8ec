/*
 * Owns the menu screen state and slides its five buttons horizontally by changing their
 * camera-anchor pixel offsets. requestState records the target, its duration and the start time.
 * Each Update animates toward the target and, once the duration has passed, commits it as the
 * current state that buttons read through getCurrentState. Play and main changes run in two
 * halves: buttons accelerate out, the current state flips with every offset reset to 820, then
 * they decay back in. Reaching WAR_PATROL shows the loading screen and starts loading the patrol
 * scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ButtonStates : MonoBehaviour {

	// ######################################################################
	// PUBLIC
	// ######################################################################

	public enum State {
		/// <summary>
		/// NONE is the current state Awake sets, so it differs from the requested INITIAL_CALL and
		/// the first Update starts the entrance slide.
		/// </summary>
		NONE,
		INITIAL_CALL, MAIN, CHANGE_TO_PLAY_1, CHANGE_TO_PLAY_2, PLAY,
		CHANGE_TO_MAIN_1, CHANGE_TO_MAIN_2,
		CHANGE_TO_WAR_PATROL, WAR_PATROL
	}

	// ######################################################################
	// PRIVATE
	// ######################################################################

	private State _currentState;
	/// <summary>
	/// Equal to _currentState when idle; any difference makes Update animate.
	/// </summary>
	private State _requestedState;

	private bool _stateChangeInitialized;
	/// <summary>
	/// Time.time of the last request. In two-phase changes it is not reset at the halfway point, so
	/// the second half measures t minus half of _changeTime.
	/// </summary>
	private float _stateChangeTime;
	private float _changeTime;

	private DialogManagerInMenu _dialogManager;

	/// <summary>
	/// Edge flag so one Escape press acts once, not on every frame it is held.
	/// </summary>
	private bool _escKeyPressed;

	private tk2dCameraAnchor _button1Anchor;
	private tk2dCameraAnchor _button2Anchor;
	private tk2dCameraAnchor _button3Anchor;
	private tk2dCameraAnchor _button4Anchor;
	private tk2dCameraAnchor _button5Anchor;

	/// <summary>
	/// Horizontal anchor offsets in pixels: 0 is the resting place and 820 is where buttons start
	/// and are reset to.
	/// </summary>
	private float _button1X;
	private float _button2X;
	private float _button3X;
	private float _button4X;
	private float _button5X;

	private float _button1Y;
	private float _button2Y;
	private float _button3Y;
	private float _button4Y;
	private float _button5Y;

	/// <summary>
	/// Seconds after a request before each button moves; 0.1 apart so the buttons move one after
	/// another.
	/// </summary>
	private float _button1Delay;
	private float _button2Delay;
	private float _button3Delay;
	private float _button4Delay;
	private float _button5Delay;

	// ######################################################################

	private void Start () {

		_dialogManager = GameObject.Find ("DialogManager").GetComponent<DialogManagerInMenu> ();

		_button1Anchor = GameObject.Find ("Button 1").GetComponent<tk2dCameraAnchor> ();
		_button2Anchor = GameObject.Find ("Button 2").GetComponent<tk2dCameraAnchor> ();
		_button3Anchor = GameObject.Find ("Button 3").GetComponent<tk2dCameraAnchor> ();
		_button4Anchor = GameObject.Find ("Button 4").GetComponent<tk2dCameraAnchor> ();
		_button5Anchor = GameObject.Find ("Button 5").GetComponent<tk2dCameraAnchor> ();

		// All buttons begin at the 820 offset, so the first entrance slides them in from there.
		_button1X = 820;
		_button2X = 820;
		_button3X = 820;
		_button4X = 820;
		_button5X = 820;

		// Rows are 70 pixels apart and never change.
		_button1Y = 300;
		_button2Y = 230;
		_button3Y = 160;
		_button4Y = 90;
		_button5Y = 20;
		// The first entrance waits 1 to 1.4 seconds; each committed change then sets the delays to
		// 0 to 0.4.
		_button1Delay = 1;
		_button2Delay = 1.1f;
		_button3Delay = 1.2f;
		_button4Delay = 1.3f;
		_button5Delay = 1.4f;

		_escKeyPressed = false;
	}

	private void Awake () {

		_currentState = State.NONE;
		_requestedState = State.INITIAL_CALL;
		_stateChangeInitialized = false;
		_stateChangeTime = Time.time;
		// The first entrance lasts 2 seconds; INITIAL_CALL is set here, not through requestState.
		_changeTime = 2;

		GameObject.Find ("Button 5").GetComponent<tk2dSprite> ().SetSprite ("button_empty_slot");
	}

	// ######################################################################

	private void Update () {

		if (_currentState == State.MAIN) {
			// Without _escKeyPressed, a held Escape would toggle the dialog on every frame.
			if (Input.GetKey (KeyCode.Escape) && !_escKeyPressed) {
				_escKeyPressed = true;
				// Escape closes an open dialog instead of opening the exit dialog over it.
				if (_dialogManager.showDialog ()) {
					_dialogManager.enableDialog (false);
				} else {
					_dialogManager.requestState (DialogManagerInMenu.State.MENU_EXIT);
					_dialogManager.switchDialogOnOff ();
				}
			} else
			if (!Input.GetKey (KeyCode.Escape))
				_escKeyPressed = false;
		} else
		if (_currentState == State.PLAY) {
			// Escape is read while held, so without this check every frame would call
			// requestState, restart the clock and keep the slide from progressing.
			if (_requestedState != State.CHANGE_TO_MAIN_1 && _requestedState != State.CHANGE_TO_MAIN_2) {
				if (Input.GetKey (KeyCode.Escape))
					requestState (State.CHANGE_TO_MAIN_1);
			}
		}

		// ############################

		if (_currentState == _requestedState) return;

		// ############################

		float t = Time.time - _stateChangeTime;

		// t counts seconds since the last requestState. Below _changeTime the buttons animate; at
		// or above it the change is committed.
		if (t < _changeTime) {

			if (!_stateChangeInitialized) {
				_stateChangeInitialized = true;
			}

			switch (_requestedState) {

			case State.INITIAL_CALL:
				{
					// Decay that does not depend on frame rate: each second multiplies the offset
					// by 0.001 to the power 5, so 820 falls to 0.82 in 0.2 seconds however many
					// frames that takes. At 60 frames per second, v is about 0.56.
					float v = Mathf.Pow (0.001f, 5 * Time.deltaTime);
					// A button moves only once t passes its delay; with the first-entrance delays,
					// button 1 waits a full second.
					if (t > _button1Delay) _button1X = _button1X * v;
					if (t > _button2Delay) _button2X = _button2X * v;
					if (t > _button3Delay) _button3X = _button3X * v;
					if (t > _button4Delay) _button4X = _button4X * v;
					if (t > _button5Delay) _button5X = _button5X * v;

					_button1Anchor.AnchorOffsetPixels = new Vector2 (_button1X, _button1Y);
					_button2Anchor.AnchorOffsetPixels = new Vector2 (_button2X, _button2Y);
					_button3Anchor.AnchorOffsetPixels = new Vector2 (_button3X, _button3Y);
					_button4Anchor.AnchorOffsetPixels = new Vector2 (_button4X, _button4Y);
					_button5Anchor.AnchorOffsetPixels = new Vector2 (_button5X, _button5Y);
				}
				break;

			case State.CHANGE_TO_PLAY_1:
				// First half: offsets grow outward. The added v lets a button at 0 start moving,
				// since multiplying 0 alone keeps it there. At 60 frames per second v is about
				// 0.67, so 0 becomes 0.67, then about 1.78, growing by a factor of 1.67 each
				// frame.
				if (t < _changeTime / 2) {
					float v = 40 * Time.deltaTime;
					if (t > _button1Delay) _button1X = _button1X + v + _button1X * v;
					if (t > _button2Delay) _button2X = _button2X + v + _button2X * v;
					if (t > _button3Delay) _button3X = _button3X + v + _button3X * v;
					if (t > _button4Delay) _button4X = _button4X + v + _button4X * v;
					if (t > _button5Delay) _button5X = _button5X + v + _button5X * v;
				} else {
					_button1X = 820;
					_button2X = 820;
					_button3X = 820;
					_button4X = 820;
					_button5X = 820;
					// The current state flips only here, with every offset reset to 820, so
					// buttons swap their sprites away from the resting place. The requested state
					// then moves to the second half without resetting the clock.
					_currentState = _requestedState;
					_requestedState = State.CHANGE_TO_PLAY_2;
				}

				_button1Anchor.AnchorOffsetPixels = new Vector2 (_button1X, _button1Y);
				_button2Anchor.AnchorOffsetPixels = new Vector2 (_button2X, _button2Y);
				_button3Anchor.AnchorOffsetPixels = new Vector2 (_button3X, _button3Y);
				_button4Anchor.AnchorOffsetPixels = new Vector2 (_button4X, _button4Y);
				_button5Anchor.AnchorOffsetPixels = new Vector2 (_button5X, _button5Y);
				break;

			case State.CHANGE_TO_PLAY_2:
				{
					float v = Mathf.Pow (0.001f, 5 * Time.deltaTime);
					// The second half uses time since the halfway point, so the 0 to 0.4 delays
					// stagger the return as they did the exit.
					if (t - _changeTime / 2 > _button1Delay) _button1X = _button1X * v;
					if (t - _changeTime / 2 > _button2Delay) _button2X = _button2X * v;
					if (t - _changeTime / 2 > _button3Delay) _button3X = _button3X * v;
					if (t - _changeTime / 2 > _button4Delay) _button4X = _button4X * v;
					if (t - _changeTime / 2 > _button5Delay) _button5X = _button5X * v;

					_button1Anchor.AnchorOffsetPixels = new Vector2 (_button1X, _button1Y);
					_button2Anchor.AnchorOffsetPixels = new Vector2 (_button2X, _button2Y);
					_button3Anchor.AnchorOffsetPixels = new Vector2 (_button3X, _button3Y);
					_button4Anchor.AnchorOffsetPixels = new Vector2 (_button4X, _button4Y);
					_button5Anchor.AnchorOffsetPixels = new Vector2 (_button5X, _button5Y);
				}
				break;

			// Same two-phase pattern as the change to play, ending in CHANGE_TO_MAIN_2 and then
			// MAIN.
			case State.CHANGE_TO_MAIN_1:
				if (t < _changeTime / 2) {
					float v = 40 * Time.deltaTime;
					if (t > _button1Delay) _button1X = _button1X + v + _button1X * v;
					if (t > _button2Delay) _button2X = _button2X + v + _button2X * v;
					if (t > _button3Delay) _button3X = _button3X + v + _button3X * v;
					if (t > _button4Delay) _button4X = _button4X + v + _button4X * v;
					if (t > _button5Delay) _button5X = _button5X + v + _button5X * v;
				} else {
					_button1X = 820;
					_button2X = 820;
					_button3X = 820;
					_button4X = 820;
					_button5X = 820;
					_currentState = _requestedState;
					_requestedState = State.CHANGE_TO_MAIN_2;
				}

				_button1Anchor.AnchorOffsetPixels = new Vector2 (_button1X, _button1Y);
				_button2Anchor.AnchorOffsetPixels = new Vector2 (_button2X, _button2Y);
				_button3Anchor.AnchorOffsetPixels = new Vector2 (_button3X, _button3Y);
				_button4Anchor.AnchorOffsetPixels = new Vector2 (_button4X, _button4Y);
				_button5Anchor.AnchorOffsetPixels = new Vector2 (_button5X, _button5Y);
				break;

			case State.CHANGE_TO_MAIN_2:
				{
					float v = Mathf.Pow (0.001f, 5 * Time.deltaTime);
					if (t - _changeTime / 2 > _button1Delay) _button1X = _button1X * v;
					if (t - _changeTime / 2 > _button2Delay) _button2X = _button2X * v;
					if (t - _changeTime / 2 > _button3Delay) _button3X = _button3X * v;
					if (t - _changeTime / 2 > _button4Delay) _button4X = _button4X * v;
					if (t - _changeTime / 2 > _button5Delay) _button5X = _button5X * v;

					_button1Anchor.AnchorOffsetPixels = new Vector2 (_button1X, _button1Y);
					_button2Anchor.AnchorOffsetPixels = new Vector2 (_button2X, _button2Y);
					_button3Anchor.AnchorOffsetPixels = new Vector2 (_button3X, _button3Y);
					_button4Anchor.AnchorOffsetPixels = new Vector2 (_button4X, _button4Y);
					_button5Anchor.AnchorOffsetPixels = new Vector2 (_button5X, _button5Y);
				}
				break;


			// Single phase: buttons only move outward for the whole change time, since no set of
			// buttons slides back in.
			case State.CHANGE_TO_WAR_PATROL:
				if (t < _changeTime) {
					float v = 40 * Time.deltaTime;
					if (t > _button1Delay) _button1X = _button1X + v + _button1X * v;
					if (t > _button2Delay) _button2X = _button2X + v + _button2X * v;
					if (t > _button3Delay) _button3X = _button3X + v + _button3X * v;
					if (t > _button4Delay) _button4X = _button4X + v + _button4X * v;
					if (t > _button5Delay) _button5X = _button5X + v + _button5X * v;
				} else {
					_button1X = 820;
					_button2X = 820;
					_button3X = 820;
					_button4X = 820;
					_button5X = 820;
				}

				_button1Anchor.AnchorOffsetPixels = new Vector2 (_button1X, _button1Y);
				_button2Anchor.AnchorOffsetPixels = new Vector2 (_button2X, _button2Y);
				_button3Anchor.AnchorOffsetPixels = new Vector2 (_button3X, _button3Y);
				_button4Anchor.AnchorOffsetPixels = new Vector2 (_button4X, _button4Y);
				_button5Anchor.AnchorOffsetPixels = new Vector2 (_button5X, _button5Y);
				break;
			}

		} else {
		
			// last minimum values

			switch (_requestedState) {
			// Each finishing state names its successor, resets the delays to 0 to 0.4 for later
			// changes and snaps the offsets to their end value, dropping any remainder the decay
			// left.
			case State.INITIAL_CALL:
				_requestedState = State.MAIN;
				_button1Delay = 0.0f;
				_button2Delay = 0.1f;
				_button3Delay = 0.2f;
				_button4Delay = 0.3f;
				_button5Delay = 0.4f;

				_button1X = 0;
				_button2X = 0;
				_button3X = 0;
				_button4X = 0;
				_button5X = 0;
				break;

			case State.CHANGE_TO_PLAY_2:
				_requestedState = State.PLAY;
				_button1Delay = 0.0f;
				_button2Delay = 0.1f;
				_button3Delay = 0.2f;
				_button4Delay = 0.3f;
				_button5Delay = 0.4f;

				_button1X = 0;
				_button2X = 0;
				_button3X = 0;
				_button4X = 0;
				_button5X = 0;
				break;

			case State.CHANGE_TO_MAIN_2:
				_requestedState = State.MAIN;
				_button1Delay = 0.0f;
				_button2Delay = 0.1f;
				_button3Delay = 0.2f;
				_button4Delay = 0.3f;
				_button5Delay = 0.4f;

				_button1X = 0;
				_button2X = 0;
				_button3X = 0;
				_button4X = 0;
				_button5X = 0;
				break;
			
			case State.CHANGE_TO_WAR_PATROL:
				_requestedState = State.WAR_PATROL;
				_button1Delay = 0.0f;
				_button2Delay = 0.1f;
				_button3Delay = 0.2f;
				_button4Delay = 0.3f;
				_button5Delay = 0.4f;

				// WAR_PATROL keeps the buttons at 820 while the next scene loads.
				_button1X = 820;
				_button2X = 820;
				_button3X = 820;
				_button4X = 820;
				_button5X = 820;
				break;
			}

			_button1Anchor.AnchorOffsetPixels = new Vector2 (_button1X, _button1Y);
			_button2Anchor.AnchorOffsetPixels = new Vector2 (_button2X, _button2Y);
			_button3Anchor.AnchorOffsetPixels = new Vector2 (_button3X, _button3Y);
			_button4Anchor.AnchorOffsetPixels = new Vector2 (_button4X, _button4Y);
			_button5Anchor.AnchorOffsetPixels = new Vector2 (_button5X, _button5Y);

			// Committing makes current equal requested, so later Updates return early until the
			// next request.
			_currentState = _requestedState;
			_stateChangeInitialized = false;

			if (_currentState == State.WAR_PATROL) {
				LoadingScreen.show();
				SceneManager.LoadSceneAsync("mission_patrol");
			}
		}
			
	}

	// ######################################################################

	public void requestState (State state, float fadeTime = 1.0f) {
		// Restarting the clock means a request made mid-change begins from the buttons' present
		// offsets with fresh timing; the duration defaults to one second.
		_changeTime = fadeTime;
		_requestedState = state;
		_stateChangeTime = Time.time;
		_stateChangeInitialized = false;
	}

	// ######################################################################

	public State getCurrentState () {
		// Lags behind the requested state. In two-phase changes it becomes the _1 state at the
		// halfway point and the final state after the full time.
		return _currentState;
	}

}

using UnityEngine;

/// <summary>
/// Shows and hides the patrol's dialogs; the scene holds one dialog object per state.
/// </summary>
public class DialogManager : MonoBehaviour
{
	public enum State { MENU_IN_GAME }

	public GameObject[] _dialogs;

	private State _requestedState;
	private State _currentState;
	private bool _showDialog;

	public void requestState(State state)
	{
		_requestedState = state;
	}

	/// <summary>
	/// Shows the requested dialog, or hides the one shown.
	/// </summary>
	public void switchDialogOnOff()
	{
		_dialogs[(int)_currentState].SetActive(false);
		_showDialog = !_showDialog;
		if (_showDialog)
		{
			_currentState = _requestedState;
			_dialogs[(int)_currentState].SetActive(true);
		}
	}

	public bool showDialog() { return _showDialog; }

	public State getCurrentState() { return _currentState; }
}

using UnityEngine;

/// <summary>
/// Shows and hides the menu's dialogs; the scene holds one dialog object per state.
/// </summary>
public class DialogManagerInMenu : MonoBehaviour
{
	public enum State { MENU_ABOUT, MENU_MEDALS, MENU_OPTIONS, MENU_EXIT }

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
		enableDialog(!_showDialog);
	}

	public void enableDialog(bool enable)
	{
		_dialogs[(int)_currentState].SetActive(false);
		_showDialog = enable;
		if (enable)
		{
			_currentState = _requestedState;
			_dialogs[(int)_currentState].SetActive(true);
		}
	}

	public bool showDialog() { return _showDialog; }

	public State getCurrentState() { return _currentState; }
}

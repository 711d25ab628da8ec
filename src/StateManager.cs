using UnityEngine;

/// <summary>
/// The patrol's state; the log panel and the airplane follow it.
/// </summary>
public class StateManager : MonoBehaviour
{
	public enum State
	{
		GAME_PATROL,
		GAME_PATROL_WELCOME,
		GAME_PATROL_SHIP_SPOTTED,
		GAME_PATROL_ATTACK_RESULTS,
		GAME_BACK_IN_MIDWAY_RESULTS,
		GAME_PATROL_GAME_OVER
	}

	public State _currentState = State.GAME_PATROL_WELCOME;

	public State getCurrentState() { return _currentState; }
}

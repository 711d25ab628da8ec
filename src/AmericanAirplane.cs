/*
 * Flies this plane along its own negative z axis at 4 units per second until it has passed the
 * submarine. The engine sound loops only outside the patrol welcome state. The fly-by sound plays
 * once, the first time the plane comes within 20 units of the submarine. Beyond 200 units the
 * object deactivates itself.
 */
using UnityEngine;

public class AmericanAirplane : MonoBehaviour
{
	public AudioSource _flyBySound;
	public AudioSource _engineSound;

	private GameObject _midway;
	private Submarine _submarine;
	private StateManager _stateManager;

	/// <summary>
	/// Cleared once the plane is out of range. Update then does nothing, even if the object is
	/// enabled again, because Start does not run a second time.
	/// </summary>
	private bool _isActive;
	private bool _flyBySoundStarted;

	private void Start()
	{
		this._midway = GameObject.FindWithTag("Midway");
		this._submarine = GameObject.Find("us_balao").GetComponent<Submarine>();
		this._stateManager = GameObject.Find("StateManager").GetComponent<StateManager>();
		this._flyBySoundStarted = false;
		this._isActive = true;
	}

	private void Update()
	{
		if (!this._isActive)
		{
			return;
		}
		if (this._stateManager.getCurrentState() == StateManager.State.GAME_PATROL_WELCOME)
		{
			if (_engineSound.isPlaying)
			{
				_engineSound.Stop();
			}
			return;
		}

		if( !_engineSound.isPlaying )
		{
			_engineSound.Play();
		}


		if( !this._flyBySoundStarted )
		{
			float _dist = Vector3.Distance( this.transform.position, this._submarine.getLocalPosition() );
			if( _dist < 20.0f )
			{
				this._flyBySound.Play();
				this._flyBySoundStarted = true;
			}
		}

		this.transform.Translate( 0f, 0f, -4f * Time.deltaTime );
		float d = Vector3.Distance( base.transform.position, this._submarine.getLocalPosition() );

		if( d > 200.0f )
		{
			if( _engineSound.isPlaying )
			{
				_engineSound.Stop();
			}

			this._isActive = false;
			base.gameObject.SetActive( false );
		}
	}
}

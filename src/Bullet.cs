/*
 * Ends a shell's flight when it hits a collider or drops below y = 0. destroyIt acts only once and
 * moves the shell to y = -1000, out of view. For a hit it spawns an explosion at the surface,
 * except in map view; for a miss it spawns a water fountain. Update deletes the shell 10 seconds
 * later, after both effects (5 and 7 seconds) have expired.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
	public GameObject _explosion;
	public GameObject _waterFountain;

	private MainCamera _mainCamera;
	private ViewStateManager _viewStateManager;
	private GameObject _submarine;
	private GameObject _explosionInstance;
	private GameObject _waterFountainInstance;

	private float _destroyStartTime;
	private bool _destructionTriggered;
	private AudioSource _explosionSound;

	private void Start()
	{
		this._viewStateManager	= GameObject.Find("ViewStateManager"    ).GetComponent<ViewStateManager>();
		this._mainCamera		= GameObject.FindGameObjectWithTag("Main Camera Script").GetComponent<MainCamera>();
		this._submarine			= GameObject.FindWithTag("Player");
		this._explosionSound	= base.GetComponent<AudioSource>();

		// Stops the shell from colliding with the collider of the object tagged Player.
		Physics.IgnoreCollision(base.GetComponent<Collider>(), this._submarine.GetComponent<Collider>());

		this._destroyStartTime		= 0f;
		this._destructionTriggered	= false;
	}

	private void FixedUpdate()
	{
		if (this._destructionTriggered)
		{
			return;
		}
		if (base.transform.position.y < 0f)
		{
			destroyIt( false );
		}
	}

	void destroyIt(bool shipHit )
	{
		if (!this._destructionTriggered)
		{
			// Moving the shell away rather than destroying it keeps its own AudioSource, which
			// plays the explosion sound, alive until Update removes it.
			base.transform.position = new Vector3(base.transform.position.x, -1000f, base.transform.position.z);
			this._destructionTriggered = true;
			this._destroyStartTime = Time.time;

			if (shipHit)
			{
				ViewStateManager.State	_currentState = this._viewStateManager.getCurrentState();
				if( _currentState != ViewStateManager.State.MapView )
				{
					this._explosionInstance = (GameObject)Instantiate( this._explosion );

					Vector3 newPosition = new Vector3(base.transform.position.x, 0f, base.transform.position.z);		
					this._explosionInstance.transform.position = newPosition;
					Destroy( this._explosionInstance, 5.0f );

					this._explosionSound.Play();
				}
			}
			else
			{
				this._waterFountainInstance = (GameObject)Instantiate( this._waterFountain );
				
				Vector3 newPosition2 = new Vector3(base.transform.position.x, 0f, base.transform.position.z);					
				this._waterFountainInstance.transform.position = newPosition2;
				Destroy( this._waterFountainInstance, 7.0f );
			}
		}
	}

	private void kill()
	{
		Destroy(base.gameObject);
	}
	
	void Update()
	{
		if (this._destructionTriggered)
		{
			if (Time.time - this._destroyStartTime > 10f)
			{
				kill();
			}
			return;
		}
		
	}
	
	/// <summary>
	/// Every collision shows the hit effect. Only colliders that carry a Ship component raise the
	/// hit counter and receive the first contact point.
	/// </summary>
	private void OnCollisionEnter(Collision collision)
	{
		destroyIt( true );

		Ship 	_ship 		= collision.collider.GetComponent<Ship>();

		if(_ship == null)
		{
			return;
		}
		GameData._instance._bulletsHit++;

		_ship.setBulletHitPosition( collision.contacts[ 0 ].point );
	}
}

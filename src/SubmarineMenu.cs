/*
 * Animates the submarine shown in the menu scene. Update keeps the music in line with the saved
 * music preference, turns the sonar at 20 degrees per second and places the foam pivot just under
 * the surface below the hull. FixedUpdate samples the ocean height at the bow, the hull centre and
 * the tail, and applies forces at those points so the rigidbody rides the waves.
 */
using UnityEngine;

public class SubmarineMenu : MonoBehaviour
{
	private const int _maxHeightCounter = 7;

	public ParticleSystem _foam;
	public ParticleSystem _foamBow;
	public Transform _bowPivot;
	public Transform _foamPivot;
	public Camera _mainCamera;
	public OceanMenu _ocean;

	private AudioSource _music;

	private Transform _bow;
	private Transform _tower;
	private Transform _tail;
	private Transform _sonar;

	
	private float _bowHeight;
	private float _tailHeight;
	
	private void Start()
	{
		this._bow = base.transform.Find("ROOT/bug");
		this._tower = base.transform.Find("ROOT/turm");
		this._tail = base.transform.Find("ROOT/heck");
		this._sonar = base.transform.Find("ROOT/radar");


		_music = GameObject.Find("Music").GetComponent<AudioSource>();
		// Lets the music keep playing even while the audio listener is paused.
		_music.ignoreListenerPause = true;

		_bowHeight = 0.0f;
		_tailHeight = 0.0f;

		// Preferences are loaded here, before the first Update reads the music setting.
		Preferences._instance.load();
	}

	private void Update()
	{
		if( Preferences._instance._musicOn && !_music.isPlaying )
		{
			_music.Play();
		}
		else if( !Preferences._instance._musicOn && _music.isPlaying )
		{
			_music.Stop();
		}

		this._sonar.Rotate(new Vector3(0f, 20f * Time.deltaTime, 0f));

		this.updateParticles();
	}

	private void FixedUpdate()
	{
		this.addBuoyancy();
	}

	private void addBuoyancy()
	{
		this._bowHeight = this._ocean.getHeightAt(this._bow.position.x, this._bow.position.z);

		Vector3 _force = transform.TransformDirection( 50f * Vector3.up * this._bowHeight );
		this.GetComponent<Rigidbody>().AddForceAtPosition( _force, this._bow.position );

		float _hullForce = 50.0f * this._ocean.getHeightAt( this.transform.position.x, this.transform.position.z );
		// The hull force acts along the local left axis rather than up, and is applied at the
		// tower, so wave height under the hull pushes the boat sideways in its own frame.
		Vector3 _force2 = transform.TransformDirection( Vector3.left * _hullForce ); 
		this.GetComponent<Rigidbody>().AddForceAtPosition( _force2, this._tower.position );

		this._tailHeight = this._ocean.getHeightAt(this._tail.position.x, this._tail.position.z);

		Vector3 _force3 = transform.TransformDirection( 50f * Vector3.up * this._tailHeight );
		this.GetComponent<Rigidbody>().AddForceAtPosition( _force3, this._tail.position );
	}

	private void updateParticles()
	{
		this._foamPivot.position = new Vector3(this.transform.position.x, -0.01f, this.transform.position.z);

		this._foam.startColor = new Color(1f, 1f, 1f, 1f);
		this._foamBow.startColor = new Color(1f, 1f, 1f, 1f);
	}
}

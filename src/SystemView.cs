using UnityEngine;

/// <summary>
/// Switches the status screen background between its day and night sprites each frame.
/// </summary>
public class SystemView : MonoBehaviour {

	private Session _session;
	private tk2dSprite _sprite;
	
	// Use this for initialization
	void Start () 
	{
		_session = GameObject.Find ("Session").GetComponent<Session>();
		_sprite = GetComponent<tk2dSprite>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Day and night are taken from the session, not from the sky light.
		if(_session.isDay())
		{
			_sprite.SetSprite("statusschirm");
		}
		else
		{			
			_sprite.SetSprite("statusschirm_n");
		}
	}
}

/*
 * Swaps the lead-angle line sprite between day and night versions each frame. The choice follows
 * the intensity of the light tagged "Sky Dome Light".
 */
using UnityEngine;

public class TargetLeadAngleLine : MonoBehaviour {
	
	private Session _session;
	private tk2dSprite _sprite;
	private Light _todSkyLight;

	// Use this for initialization
	void Start () 
	{
		_session = GameObject.Find ("Session").GetComponent<Session>();
		_sprite = GetComponent<tk2dSprite>();
		_todSkyLight = GameObject.FindWithTag("Sky Dome Light").GetComponent<Light>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Intensities at or below 0.2 select the night sprite.
		if(_todSkyLight.intensity > 0.2f)
		{
			_sprite.SetSprite("target_leadangle_line");
		}
		else
		{			
			_sprite.SetSprite("target_leadangle_line_night");
		}
	}
}

/*
 * Attaches the flag's camera anchor to the tk2dCamera at start by parenting it to the camera and
 * setting it as the anchor camera; nothing runs per frame.
 */
using UnityEngine;

public class WayPointFlag : MonoBehaviour
{
	private tk2dSprite _sprite;
	private Camera _tk2dCamera;
	private tk2dCameraAnchor _anchor;

	// Use this for initialization
	void Start ()
	{
		_sprite = GetComponent<tk2dSprite>();
		_tk2dCamera = GameObject.Find ("tk2dCamera").GetComponent<Camera> ();
		_anchor = this._sprite.GetComponent<tk2dCameraAnchor> ();
		this._anchor.transform.parent = this._tk2dCamera.transform;
		this._anchor.AnchorCamera = this._tk2dCamera;
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
}

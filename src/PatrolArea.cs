/*
 * Draws a pulsing rectangular patrol-area outline with Vectrosity in map view, rebuilding the line
 * every frame from the patrol start position and the screen size. While outside map view, in the
 * detail map, or while a dialog is showing, the existing line is deactivated instead.
 */
using System.Collections.Generic;
using UnityEngine;
using Vectrosity;

public class PatrolArea : MonoBehaviour
{
	private Submarine _submarine;
	private ViewStateManager _viewStateManager;
	private DialogManager _dialogManager;

	private Camera _tk2dcamera;

	private VectorLine _line;

	private Vector2 _patrolStartXY;

	public void setPatrolStart(Vector2 patrolStartXY)
	{
		_patrolStartXY = patrolStartXY;
	}

	public Vector2 getPatrolStart()
	{
		return _patrolStartXY;
	}

	void Start ()
	{
		_viewStateManager = GameObject.Find ("ViewStateManager").GetComponent<ViewStateManager> ();
		_submarine = GameObject.Find ("us_balao").GetComponent<Submarine>();
		_tk2dcamera = GameObject.Find ("tk2dCamera").GetComponent<Camera>();
		_dialogManager = GameObject.Find ("DialogManager").GetComponent<DialogManager>();

		// Tells Vectrosity to use the tk2d camera, which Draw3D below relies on.
		VectorLine.SetCamera3D(_tk2dcamera);

		// Start sets the default (3, 3), overwriting any value passed to setPatrolStart before
		// Start runs.
		_patrolStartXY = new Vector2 (3, 3);


	}
	
	// Update is called once per frame
	void Update ()
	{

		ViewStateManager.State state = _viewStateManager.getCurrentState();
		bool inMapView = (state == ViewStateManager.State.MapView);
		bool inDetailedMapView = _submarine.isInDetailMap ();
		bool showingDialog = _dialogManager.showDialog ();
		if (!inMapView || inDetailedMapView || showingDialog) {
			if(_line != null)
			{
				// The line is only deactivated here; the next visible frame destroys it and builds
				// a new one.
				_line.active = false;
			}
			return;
		}

		VectorLine.Destroy(ref _line);

		_line = new VectorLine("Patrol Area", new List<Vector3>(), 2, LineType.Continuous);


		// Milliseconds into the current second give an angle from 0 to 180 degrees, so height runs
		// from 0 to 0.25 and alpha from 191 to 255. Alpha peaks at 500 ms and the cycle repeats
		// each second.
		int residual = ((int)(Time.time * 1000)) %1000;
		float angle = 180 * residual / 1000.0f;
		float height =  Mathf.Sin( angle * Mathf.PI / 180) / 4.0f;
		byte alpha = (byte)(255 * (0.75f+height));

		if (_line!=null) {
			_line.points3.Clear ();
			// X is offset from the horizontal screen centre and both axes are scaled by
			// Screen.height / 720. With start (3, 3), x spans -140 to 160 and y spans -3 to 203
			// before scaling; the fifth point repeats the first to close the outline.
			_line.points3.Add (_tk2dcamera.ScreenToWorldPoint (new Vector3 (UnityEngine.Screen.width / 2.0f + (-440 + _patrolStartXY.x * 100) * UnityEngine.Screen.height / 720.0f, (306 - _patrolStartXY.y * 103) * UnityEngine.Screen.height / 720.0f, 3.2f))); //left down
			_line.points3.Add (_tk2dcamera.ScreenToWorldPoint (new Vector3 (UnityEngine.Screen.width / 2.0f + (-140 + _patrolStartXY.x * 100) * UnityEngine.Screen.height / 720.0f, (306 - _patrolStartXY.y * 103) * UnityEngine.Screen.height / 720.0f, 3.2f))); //right down
			_line.points3.Add (_tk2dcamera.ScreenToWorldPoint (new Vector3 (UnityEngine.Screen.width / 2.0f + (-140 + _patrolStartXY.x * 100) * UnityEngine.Screen.height / 720.0f, (512 - _patrolStartXY.y * 103) * UnityEngine.Screen.height / 720.0f, 3.2f)));	//right up
			_line.points3.Add (_tk2dcamera.ScreenToWorldPoint (new Vector3 (UnityEngine.Screen.width / 2.0f + (-440 + _patrolStartXY.x * 100) * UnityEngine.Screen.height / 720.0f, (512 - _patrolStartXY.y * 103) * UnityEngine.Screen.height / 720.0f, 3.2f)));	//left up
			_line.points3.Add (_tk2dcamera.ScreenToWorldPoint (new Vector3 (UnityEngine.Screen.width / 2.0f + (-440 + _patrolStartXY.x * 100) * UnityEngine.Screen.height / 720.0f, (306 - _patrolStartXY.y * 103) * UnityEngine.Screen.height / 720.0f, 3.2f))); //left down


			_line.SetColor (new Color32 (0, 0, 0, alpha));
			
			_line.Draw3D ();
		}
	}
}

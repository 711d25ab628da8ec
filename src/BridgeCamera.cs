/*
 * Drives the bridge look-around camera. It acts only in bridge view, and only while no submarine
 * control has focus and no dialog is open. A left-button drag then pitches this transform and yaws
 * its parent. Switching to any view other than map or system view arms a reset, so the next bridge
 * frame faces the parent to 180 degrees yaw with zero pitch. Drag deltas are measured against a
 * 720-pixel-high screen, so turning speed does not depend on resolution.
 */
using UnityEngine;

public class BridgeCamera : MonoBehaviour
{
	public Camera _camera;

	private Submarine _submarine;
	private ViewStateManager _viewStateManager;
	private DialogManager _dialogManager;
	private float _mouseDeltaX;
	private float _mouseDeltaY;
	private float _lastMouseX;
	private float _lastMouseY;
	private bool _mousePressed;
	/// <summary>
	/// Set whenever a view other than map, system or bridge is active. Returning to bridge view
	/// from map or system view keeps the previous orientation.
	/// </summary>
	private bool _firstCall;

	private void Awake()
	{
		this._submarine = GameObject.Find("us_balao").GetComponent<Submarine>();
		this._viewStateManager = GameObject.Find("ViewStateManager").GetComponent<ViewStateManager>();
		this._dialogManager = GameObject.Find("DialogManager").GetComponent<DialogManager>();
		this._mousePressed = false;
		this._firstCall = true;
	}

	private void Update()
	{
		if (this._viewStateManager.getCurrentState() == ViewStateManager.State.MapView || this._viewStateManager.getCurrentState() == ViewStateManager.State.SystemView)
		{
			return;
		}
		if (this._viewStateManager.getCurrentState() != ViewStateManager.State.BridgeView)
		{
			this._firstCall = true;
			return;
		}
		if (this._submarine.isControlInFocus())
		{
			return;
		}
		if (this._dialogManager.showDialog())
		{
			return;
		}
		this._submarine.setStandardMaterial();
		if (this._firstCall)
		{
			base.transform.parent.localEulerAngles = new Vector3(0f, 180f, 0f);
			base.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
			this._firstCall = false;
		}

		float pitch = 0.0f;
		float yaw = 0.0f;
		if (Input.GetMouseButton(0))
		{

			// Dividing by this ratio maps pixels onto a 720-high frame. On a 1440-high screen a
			// 100-pixel drag becomes 50 units, and 50 divided by 5 gives a 10 degree yaw.
			float invPixelScreenRatio	= Screen.height / 720f;
			float mouseX				= Input.mousePosition.x / invPixelScreenRatio;
			float mouseY				= Input.mousePosition.y / invPixelScreenRatio;

			// The first pressed frame seeds the last position, so the delta starts at zero instead
			// of jumping from a stale point.
			if (!this._mousePressed)
			{
				this._mousePressed = true;
				this._lastMouseX = mouseX;
				this._lastMouseY = mouseY;
			}
			this._mouseDeltaX = this._lastMouseX - mouseX;
			this._mouseDeltaY = this._lastMouseY - mouseY;
			this._lastMouseX = mouseX;
			this._lastMouseY = mouseY;

			// Only drags inside the band from 220 to 640 reference units high rotate the view.
			// Outside it, pitch and yaw stay zero.
			if (mouseY > 220.0f && mouseY < 640.0f)
			{
				pitch = this._mouseDeltaY / 5f;
				pitch = Mathf.Clamp(pitch, -5.0f, 5.0f);
				yaw = -this._mouseDeltaX / 5f;	
			}
		}
		else
		{
			this._mousePressed = false;
		}

		
		pitch = this.limitAngle(pitch);
		base.transform.Rotate(Vector3.right, pitch);
		base.transform.parent.Rotate(Vector3.up, yaw);
	}

	/// <summary>
	/// Keeps pitch within 0 to 80 degrees or above 280 degrees. A step that would land between 80
	/// and 280 is replaced by the amount needed to reach the nearer of the two.
	/// </summary>
	private float limitAngle(float pitch = 0f)
	{
		float newAngle = base.transform.eulerAngles.x + pitch;
		if (newAngle >= 0f && newAngle < 80f)
		{
			return pitch;
		}
		if (newAngle > 280f)
		{
			return pitch;
		}
		if( newAngle < 0f )
		{
			return pitch;
		}
		if (newAngle < 180f)
		{
			pitch = 80f - base.transform.eulerAngles.x;
		}
		else if (newAngle < 280f)
		{
			pitch = 280.0f - base.transform.eulerAngles.x;
		}
		return pitch;
	}

	private float limitAngle(bool isUnderWater, float pitch = 0f)
	{
		float newAngle = base.transform.eulerAngles.x + pitch;
		if (isUnderWater)
		{
			if (newAngle < 1f)
			{
				pitch = 1f - base.transform.eulerAngles.x;
			}
			else if (newAngle > 80f)
			{
				pitch = 80f - base.transform.eulerAngles.x;
			}
		}
		else
		{
			float minAngle = 355f + 35.714287f * this._submarine.transform.position.y;

			if (newAngle < 300f)
			{
				pitch = 300f - base.transform.eulerAngles.x;
			}
			else if (newAngle > minAngle)
			{
				pitch = minAngle - base.transform.eulerAngles.x;
			}
		}
		return pitch;
	}
}

/*
 * Drives an orbiting camera around the submarine. The rig has three levels: this transform carries
 * pitch and a zoom offset on local z, its parent carries yaw and viewing distance, and the
 * grandparent follows the submarine's position and heading. Update stops early while a dialog is
 * open or in the map, system, command-centre, bridge, UZO and gun views. Otherwise it switches the
 * rendering between underwater and in-air setups (sky light, fog, rain, particle mask, submarine
 * materials), then applies pinch zoom, drag rotation and pitch limits. LateUpdate then moves the
 * rig onto the submarine and aims the camera at it.
 */
using UnityEngine;
using DynamicFogAndMist;

public class MainCamera : MonoBehaviour {
	/// <summary>
	/// Set from outside; Awake reads the DynamicFog and TOD_Camera components from this camera.
	/// </summary>
	public Camera 	_camera;
	DynamicFog		_dynamicFog;
	private Submarine		_submarine;
	private ViewStateManager _viewStateManager;
	private DialogManager	_dialogManager;
	private float			_mouseDeltaX;
	private float			_mouseDeltaY;
	private float			_lastMouseX;
	private float			_lastMouseY;
	private bool			_mousePressed;
	
	private bool			_wasCameraUnderWater;
	private bool			_isCameraUnderWater;
	/// <summary>
	/// Whether the submarine was submerged on the previous processed frame, used to detect the
	/// frame on which it dives.
	/// </summary>
	private bool			_wasSubUnderWater;
	
	/// <summary>
	/// An offset added to the pinch distance change before it is compared with the 1-pixel
	/// threshold.
	/// </summary>
	private float			_varianceInDistances = 0.0f; // Reset to 0
	private Vector2   		_currentDist         = new Vector2 (0.0f, 0.0f);
	private Vector2   		_previousDist        = new Vector2 (0.0f, 0.0f);
	private float     		_minPinchSpeed       = 5.00f;
	private float     		_touchDelta          = 0.0f;
	private float			_speedTouch0         = 0.0f;
	private float			_speedTouch1         = 0.0f; 
	/// <summary>
	/// Zoom velocity in units per frame along local z, kept within ±0.5 and decayed every frame.
	/// </summary>
	private float			_zoomSpeed;
	
	private GameObject		_todSkyLight		 = null; 
	private TOD_Sky 		_todSky;
	private TOD_Camera		_todCamera;
	private Light 			_todSkyDirectionalLight;
	
	private GameObject		_rain;
	private GameObject		_hideParticlesPlane;
	private Weather			_weather;
	
	// colored fog	
	private GameObject 		_deepView;


	/// <summary>
	/// Returns the value set by the last Update that got as far as the depth test; views that
	/// return early do not refresh it.
	/// </summary>
	public bool	isUnderWater() {
			return _isCameraUnderWater;	
	}


	/// <summary>
	/// Caches objects by name and tag; a missing object makes the following GetComponent call
	/// throw.
	/// </summary>
	void Awake() {
 		_dynamicFog		= _camera.GetComponent<DynamicFog>();
		_submarine 		= GameObject.Find ("us_balao").GetComponent<Submarine> ();
		_weather 		= GameObject.Find ("Weather").GetComponent<Weather> ();
		_rain       	= GameObject.Find ("Rain");
		_hideParticlesPlane = GameObject.Find ("us_balao/Hide Particles Plane");
		_viewStateManager = GameObject.Find ("ViewStateManager").GetComponent<ViewStateManager> ();
		_dialogManager  = GameObject.Find ("DialogManager").GetComponent<DialogManager> ();
		_deepView 		= GameObject.Find ("Deep View");
		_wasCameraUnderWater = false;
		_isCameraUnderWater  = false;
		_wasSubUnderWater    = false;
	
		_todSky       = GameObject.FindWithTag ("Sky Dome").GetComponent<TOD_Sky>();
		_todSkyLight  = GameObject.FindWithTag ("Sky Dome Light");
 		_todSkyDirectionalLight = _todSkyLight.GetComponent<Light>();
		_todCamera            = _camera.GetComponent<TOD_Camera> ();
		_zoomSpeed = 0.0f;
	}
	
	void Update () {
	 	// An open dialog freezes all camera handling, including the underwater rendering switch.
	 	if (_dialogManager.showDialog () == true) {
			return;
		}
	
		ViewStateManager.State currentState = _viewStateManager.getCurrentState (); 
		bool uzoView = (currentState == ViewStateManager.State.UZOView);
		bool gunView = (currentState == ViewStateManager.State.GunView);
		bool bridgeView = (currentState == ViewStateManager.State.BridgeView);
		bool periscopeView = (currentState == ViewStateManager.State.PeriscopeView);
	 	bool mapView = (currentState == ViewStateManager.State.MapView); 
	 	bool systemView = (currentState == ViewStateManager.State.SystemView); 
	 	bool commandCenterView = (currentState == ViewStateManager.State.CommandCenterView);
	 	if (mapView == true || systemView == true || commandCenterView == true) {
			return;
		}
		// In these views the particle mask is hidden and no zoom or rotation is applied.
		if (bridgeView == true || uzoView == true || gunView == true) {
			if (_hideParticlesPlane.activeSelf == true) {
				_hideParticlesPlane.SetActive (false);
			}
			return;
		}
		bool subIsUnderWater = _submarine.isUnderWater ();
		_isCameraUnderWater  = false;
	    // The camera counts as underwater when its world y is below 0, the level this code uses as
	    // the water surface.
	    if (_camera.transform.position.y < 0.0f) {
			_isCameraUnderWater = true;
		}
		
		float deltaY 				 = 0.0f;
		float deltaX 				 = 0.0f;
		if (_wasCameraUnderWater != _isCameraUnderWater) {
			_wasCameraUnderWater = _isCameraUnderWater;
		}
		if (periscopeView == false) {
			if (_isCameraUnderWater == true) {
				if (_todSkyLight.activeSelf == true) { 
					_todSkyLight.SetActive (false); 
				}
				_todSky.Fog.Mode = TOD_FogType.None;
				if (_deepView.activeSelf == false) {
					_deepView.SetActive (true);
				}
				_dynamicFog.enabled = false;
				if (_weather.isRaining () == true && _rain.activeSelf == true) {
					_rain.SetActive (false);
				}
				if (_hideParticlesPlane.activeSelf == false) {
					_hideParticlesPlane.SetActive (true);
				}
				float intensity = _todSkyDirectionalLight.intensity;
				float waterPositionY = _submarine.transform.position.y;
				// Clamping to -4 keeps baseFogDepth at 1 or more. Example with light intensity 1:
				// submarine y -2 gives base 3 and fogDepth 0.75; y -4 gives base 1 and fogDepth
				// 0.25. The result is then clamped to 0.1–0.8.
				if (waterPositionY < -4) {
					waterPositionY = -4;
				}
				float baseFogDepth = 	5f + waterPositionY;
				float fogDepth = (baseFogDepth / 4) * intensity;
 				
				
				fogDepth = Mathf.Clamp (fogDepth,0.1f, 0.8f);
				_todCamera.enabled = false;
				// A blue-green tint scaled by fogDepth; at 0.75 the background is (0.075, 0.4125,
				// 0.5625).
				_camera.backgroundColor = new Color(fogDepth * 0.1f, fogDepth * 0.55f,fogDepth *0.75f,1.0f);
				_camera.farClipPlane = 50.0f;
				RenderSettings.fogMode = FogMode.Linear; 
				RenderSettings.fogColor = new Color (fogDepth * 0.11f, fogDepth * 0.53f,fogDepth *0.71f,1.0f);
				RenderSettings.fogStartDistance = 0.0f; 
				RenderSettings.fogEndDistance = 15f; 
				RenderSettings.fog = true;	
				float causticStrength 			= fogDepth / 1.2f;
				// Caustics are applied only when the directional light intensity is above 0.2,
				// with strength fogDepth / 1.2.
				if (intensity > 0.2f) {
					_submarine.setCausticsMaterial (causticStrength);	
				}
			}
			else {
				// in air
				_dynamicFog.enabled = true;
				// Pushes the current fog settings to the material after the fog is re-enabled.
				_dynamicFog.UpdateMaterialProperties ();
				_todCamera.enabled = true;
				_camera.farClipPlane = 1000;
				if (_todSkyLight.activeSelf == false) { 
					_todSkyLight.SetActive (true); 
				}
				_todSky.Fog.Mode = TOD_FogType.Color;
				if (_deepView.activeSelf == true) {
					_deepView.SetActive (false);
				}
				if (_weather.isRaining () == true && _rain.activeSelf == false) {
					_rain.SetActive (true);
				}
				if (_hideParticlesPlane.activeSelf == true) {
					_hideParticlesPlane.SetActive (false);
				}
				RenderSettings.fog = false; 
				_submarine.setStandardMaterial ();
			}
		}
		else { 
			if (_hideParticlesPlane.activeSelf == true) {
				_hideParticlesPlane.SetActive (false);
			}
		}
		// On the frame the submarine dives, the pitch is stepped 1 degree at a time until the
		// camera is below the surface, then until it is 0.3 or more below. Both loops complete
		// within this one frame.
		if (_wasSubUnderWater != subIsUnderWater) {
			_wasSubUnderWater = subIsUnderWater;
			if (subIsUnderWater == true) {
				// as the sub has just submerged look towards the horizon...
				while(_camera.transform.position.y > 0.0f) {
					transform.Rotate (Vector3.right, 1.0f);
				}
				// look a bit lower under water...
				while(_camera.transform.position.y < 0.0f && _camera.transform.position.y > -0.3f) {
					transform.Rotate (Vector3.right, 1.0f);
				}
			}
		}
		// While a submarine control has focus, zoom and rotation input is ignored.
		if (_submarine.isControlInFocus () == true) {
			return;
		}
		// Height taken before zoom and rotation; it decides the 20-degree push away from the
		// surface further down.
		float cameraPositionY = _camera.transform.position.y;
		if (periscopeView == false && Input.touchCount == 2) {
			
 
           if (Input.GetTouch(0).phase == TouchPhase.Moved) {
               if (Input.GetTouch(1).phase == TouchPhase.Moved) {
                   // Finger separation now and one frame earlier; _touchDelta is positive when the
                   // fingers spread apart. With both fingers moving faster than 5 px/s, a spread
                   // of more than 1 px reduces _zoomSpeed and anything else increases it.
                   _currentDist  = Input.GetTouch(0).position - Input.GetTouch(1).position;
                   _previousDist = (Input.GetTouch(0).position - Input.GetTouch(0).deltaPosition) - (Input.GetTouch(1).position - Input.GetTouch(1).deltaPosition);
                   _touchDelta   = _currentDist.magnitude - _previousDist.magnitude;
 		           _speedTouch0 = Input.GetTouch(0).deltaPosition.magnitude / Input.GetTouch(0).deltaTime;
          		   _speedTouch1 = Input.GetTouch(1).deltaPosition.magnitude / Input.GetTouch(1).deltaTime;
 
					if ( _touchDelta + _varianceInDistances <= 1f && _speedTouch0 > _minPinchSpeed && _speedTouch1 > _minPinchSpeed ) {
						_zoomSpeed += Time.deltaTime;
					}
					if ( _touchDelta + _varianceInDistances > 1f && _speedTouch0 > _minPinchSpeed && _speedTouch1 > _minPinchSpeed ){
						_zoomSpeed -= Time.deltaTime;
					}
					_zoomSpeed = Mathf.Clamp (_zoomSpeed, -0.5f, 0.5f);
               } // Phase
           }// Phase
       } // Touch count
		// Applies the zoom velocity even without touches, so the motion coasts out.
		transform.Translate (new Vector3 (0.0f, 0.0f, _zoomSpeed));
		// Decays the velocity by 0.01 per second, independent of frame rate; at a 0.5 s frame it
		// is multiplied by 0.1.
		_zoomSpeed *= Mathf.Pow (0.01f, Time.deltaTime);
		float cameraLocalPosZ = transform.localPosition.z;
		cameraLocalPosZ = Mathf.Clamp (cameraLocalPosZ, -1.5f, 2.5f);
		// Keeps the zoom offset within -1.5 to 2.5 and zeroes local x and y.
		transform.localPosition = new Vector3 (0.0f, 0.0f, cameraLocalPosZ);
		
		if ((periscopeView == false) && Input.GetMouseButton(0) && Input.touchCount == 1) {
			// Scales the mouse position to a 720-pixel-high reference, so a 1440-pixel-high screen
			// halves the coordinates. Only drags between 220 and 640 in those units rotate the
			// camera; the movement is divided by 5 and pitch is held to ±5 degrees per frame.
			float dimensionsCorrection = (Screen.height / 720.0f);
			float mouseScreenPositionX = (Input.mousePosition.x / dimensionsCorrection);
			float mouseScreenPositionY = (Input.mousePosition.y / dimensionsCorrection);
			if (_mousePressed == false ) {
				_mousePressed = true;
				_lastMouseX 	= mouseScreenPositionX;
				_lastMouseY 	= mouseScreenPositionY;
			}
			_mouseDeltaX = (_lastMouseX - mouseScreenPositionX);
			_mouseDeltaY = (_lastMouseY - mouseScreenPositionY);
			_lastMouseX = mouseScreenPositionX;
			_lastMouseY = mouseScreenPositionY;
			if (mouseScreenPositionY > 220 && mouseScreenPositionY < 640) {
				deltaY = (-_mouseDeltaY) / 5.0f;
				deltaY = Mathf.Clamp (deltaY, -5.0f, 5.0f);
				deltaX = (-_mouseDeltaX) / 5.0f;
			}
		}
		else {
			_mousePressed = false;
		}
		deltaY = limitAngle (deltaY);
		// apply the horizontal and vertical deltas
		transform.Rotate(Vector3.right, deltaY);
		// A camera that started the frame within 0.3 of the surface is turned 20 degrees, with
		// opposite signs above and below the water.
		if (cameraPositionY > 0.0f && cameraPositionY < 0.3f) {
			transform.Rotate(Vector3.right, 20.0f);
		}
		else if (cameraPositionY < 0.0f && cameraPositionY > -0.3f) {
			transform.Rotate(Vector3.right, -20.0f);
		}
	 	transform.parent.Rotate(Vector3.up, deltaX);
		
		// looks a bit nicer if you can see some water reflections...
		if (subIsUnderWater == true) {
			while(_camera.transform.position.y < 0.0f && _camera.transform.position.y > -0.3f) {
				transform.Rotate (Vector3.right, 0.1f);
			}
		}
		
		// adapt the distance to the eulerAngles.y axis
		float posZ = -1.20f + ((2.9f * Mathf.Abs(transform.parent.localEulerAngles.y - 180.0f)) / 180.0f);
		if (posZ > 0.0f) {posZ *= 2.0f;}
		transform.parent.localPosition = new Vector3(0.0f, 0.0f, posZ);

		// get the current rotation x
		float currentRotX = transform.localEulerAngles.x;
		
		// Euler x lies in 0–360. Values between 90 and 300 snap to 300, values between 60 and 90
		// snap to 60, and local yaw and roll are zeroed.
		if (currentRotX > 90.0f && currentRotX < 300.0f) {
			currentRotX = 300.0f;
		}
		else if (currentRotX > 60.0f && currentRotX < 300.0f) {
			currentRotX = 60.0f;
		}
		// reset the camera's rotation
		transform.localEulerAngles = new Vector3(currentRotX, 0.0f, 0.0f);
		
		
		
	}

	/// <summary>
	/// Runs after every Update, so the rig follows the submarine's final position for the frame;
	/// only the submarine's heading is copied, not its pitch or roll.
	/// </summary>
	void LateUpdate () {
		// update the position of the camera parent to the sub's position.
		transform.parent.parent.position = _submarine.transform.position;
		transform.parent.parent.eulerAngles = new Vector3 (0.0f ,_submarine.transform.eulerAngles.y, 0.0f);
    	_camera.transform.LookAt (_submarine.transform.position, Vector3.up);
	}
	
 	// limit the camera rotation around the 'x' axis
	float limitAngle (float pitch = 0.0f) {
		float newRotation = transform.eulerAngles.x + pitch;
		if (newRotation > 0 && newRotation  < 80) {
			return pitch;   
		}
		if (newRotation > 280) {
			return pitch;   
		}
		if (newRotation < 0) {
			return pitch;
		}
    	if (newRotation > 80 && newRotation < 180) {
        	pitch = 80.0f - transform.eulerAngles.x;
    	}
		else if (newRotation < 280) {
        	pitch = 280.0f - transform.eulerAngles.x;
		}
		return pitch;
	}
	
	/// <summary>
	/// Underwater this keeps the angle between 1 and 80. Above water the lower bound is 300 and the
	/// upper bound is 355 + y / 0.028 from the submarine's height; for example, y -0.28 gives 345.
	/// </summary>
	float limitAngle (bool isUnderWater, float pitch = 0.0f) {
		float newRotation = transform.eulerAngles.x + pitch;
		if (isUnderWater == true) {
			if (newRotation < 1) {
				pitch = 1.0f - transform.eulerAngles.x;
	    	}
	    	else if (newRotation > 80) {
	        	pitch = 80.0f - transform.eulerAngles.x;
	    	}
		}
		else {
			float maxValueUp =  355.0f + (1.0f / 0.028f) * _submarine.transform.position.y;  
			if (newRotation < 300) {
				pitch = 300.0f - transform.eulerAngles.x;
			}
			else if (newRotation > maxValueUp) {
	        	pitch = maxValueUp - transform.eulerAngles.x;
	    	}
		}
		return pitch;
	}


}

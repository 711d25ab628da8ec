using UnityEngine;

/// <summary>
/// Periscope camera. It picks underwater or surface rendering from the camera height and selects a
/// target from rays around the screen centre. Torpedoes need a 3-second hold on the target, and the
/// periscope turns by horizontal drag.
/// </summary>
public class PeriscopeCamera : MonoBehaviour
{
    public Camera _camera = null;
    private DynamicFogAndMist.DynamicFog _dynamicFog = null;
    private ViewStateManager _viewStateManager = null;
    private DialogManager _dialogManager = null;
    private float _mouseDeltaX = 0.0f;
    private float _lastMouseX = 0.0f;
    private bool _mousePressed = false;
    private Submarine _submarine = null;
    private ShipsManager _shipsManager = null;
    // The time when the target was selected
    private float _targetSelectTime = 0.0f;
    private Transform _lastTarget = null;

    // The sky component
    private TOD_Sky _todSky = null;
    // The camera component
    private TOD_Camera _todCamera = null;
    // The directional light component
    private Light _todSkyDirectionalLight = null;
    // The rain object
    private GameObject _rain = null;
    // The weather object
    private Weather _weather = null;
    // The audio source object of the periscope turn sound
    private AudioSource _turnPeriscopeSound = null;
    // The audio source object of the periscope turn click sound
    private AudioSource _turnPeriscopeSoundClick = null;
    // Flag to indicate if the periscope turn sound has started
    private bool _turnPeriscopeSoundStarted = false;

    void Awake()
    {
        // Grab the fog component
        _dynamicFog = _camera.GetComponent<DynamicFogAndMist.DynamicFog>();
        _viewStateManager = GameObject.Find("ViewStateManager").GetComponent<ViewStateManager>();
        _dialogManager = GameObject.Find("DialogManager").GetComponent<DialogManager>();
        // Grab the rain object
        _rain = GameObject.Find("Rain");
        _weather = GameObject.Find("Weather").GetComponent<Weather>();
        // Grab the click and turn periscope audio source components
        _turnPeriscopeSound = GameObject.Find("Audio Periscope Turn").GetComponent<AudioSource>();
        _turnPeriscopeSoundClick = GameObject.Find("Audio Periscope Turn Click").GetComponent<AudioSource>();
        _turnPeriscopeSoundStarted = false;
        _mouseDeltaX = 0.0f;
        _lastMouseX = 0.0f;
        _mousePressed = false;
        _submarine = GameObject.Find("us_balao").GetComponent<Submarine>();
        _shipsManager = GameObject.Find("ShipsManager").GetComponent<ShipsManager>();
        _targetSelectTime = 0.0f;
        _lastTarget = null;
        // Grab the sky component
        _todSky = GameObject.FindWithTag("Sky Dome").GetComponent<TOD_Sky>();
        _todCamera = _camera.GetComponent<TOD_Camera>();
        GameObject todSkyDirectionalLight = GameObject.FindWithTag("Sky Dome Light");
        _todSkyDirectionalLight = todSkyDirectionalLight.GetComponent<Light>();
    }

    void Update()
    {
        ViewStateManager.State state = _viewStateManager.getCurrentState();
        bool isPeriscopeView = (state == ViewStateManager.State.PeriscopeView);
        if (!isPeriscopeView)
        {
            // Outside periscope view, fog, target timing and drag state stay as last set.
            return;
        }
        
        // Change the sky/ocean color based on the depth of the submarine
        if (_camera.transform.position.y < 0)
        {
            _todSky.Fog.Mode = TOD_FogType.None;
            _dynamicFog.enabled = false;
            if (_rain.activeSelf)
            {
                _rain.SetActive(false);
            }
            float skyIntensity = _todSkyDirectionalLight.intensity;
            float submarineY = _submarine.transform.position.y;
            // Depth is clamped at -4. At y -4 with intensity 0.8, multiplier = (5-4)/4*0.8 = 0.2.
            // The result is kept within 0.1 to 1.
            if (submarineY < -4.0f) submarineY = -4.0f;
            float multiplier = (5 + submarineY) / 4 * skyIntensity;
            multiplier = Mathf.Clamp(multiplier, 0.1f, 1.0f);
            _todCamera.enabled = false;
            _camera.backgroundColor = new Color(multiplier * 0.1f, multiplier * 0.55f, multiplier * 0.75f, 1);
            // With the far clip at 10 and linear fog reaching full at 2 units, little is visible
            // beyond about 2 units underwater.
            _camera.farClipPlane = 10.0f;
            RenderSettings.fogMode = FogMode.Linear;
            RenderSettings.fogColor = new Color(multiplier * 0.11f, multiplier * 0.53f, multiplier * 0.71f, 1);
            RenderSettings.fogStartDistance = 0;
            RenderSettings.fogEndDistance = 2.0f;
            RenderSettings.fog = true;

            float causticsMultiplier = multiplier / 1.2f;
            // Caustics are set only in daylight. At night this branch leaves the submarine's
            // material unchanged.
            if (skyIntensity > 0.2f)
            {
                _submarine.setCausticsMaterial(causticsMultiplier);
            }
        }
        else
        {
            // At the surface, the sky camera and the sky and dynamic fog come back. Rain returns
            // only if the weather reports rain.
            _todCamera.enabled = true;
            _camera.farClipPlane = 1000.0f;
            _todSky.Fog.Mode = TOD_FogType.Color;
            if (_weather.isRaining() && !_rain.activeSelf)
            {
                _rain.SetActive(true);
            }
            RenderSettings.fog = false;
            _dynamicFog.enabled = true;
            _dynamicFog.UpdateMaterialProperties();
            _submarine.setStandardMaterial();
        }

        // Turn the periscope last so that everything happens before
        // the turn is applied

        float turnDelta = 0.0f;

        // Figure out the target from the center of the screen
        RaycastHit hit;
        Transform targetTransform = null;
        // Eight rays are cast, from 20 pixels above centre down to 15 below, top first. The first
        // hit wins, so a slightly off-centre ship is still picked.
        for (int offset = 4; offset > -4; --offset)
        {
            Ray ray = _camera.ScreenPointToRay(new Vector3(Screen.width / 2, Screen.height / 2 + offset * 5, 0));
            if (Physics.Raycast(ray, out hit))
            {
                targetTransform = hit.transform;
                break;
            }
        }

        if (targetTransform)
        {
            // Only a ship that is not sinking is targeted. Other colliders and sinking ships are
            // ignored here.
            Ship checkShip = _shipsManager.findByTransform(targetTransform);
            if (checkShip && !checkShip.isSinking())
            {
                // The timer restarts only on a new target, so holding the same ship builds up hold
                // time.
                if (targetTransform != _lastTarget)
                {
                    // Reset the time if it isn't the same target
                    _lastTarget = targetTransform;
                    _targetSelectTime = Time.time;
                }

                _submarine.setTarget(targetTransform);

                Vector3 target = targetTransform.position - _submarine.transform.position;
                Vector3 forward = _submarine.transform.forward;
                float a;

                if (_submarine.useFWDTorpedos())
                {
                    // Vector3.Angle returns 0 to 180, so a is 0 to 180 in both branches. Only a of
                    // 90 or less can lead to firing.
                    a = Mathf.Abs(Vector3.Angle(target, forward) - 180);
                }
                else
                {
                    a = Mathf.Abs(Vector3.Angle(target, forward));
                }

                // Prevent the player from shooting if they are outside
                // the firing solution
                if (a > 90.0f)
                {
                    _submarine.setFireSolutionReady(false);
                    // Clearing _lastTarget makes the 3-second hold start over when the ship comes
                    // back into range.
                    _lastTarget = null;
                    _targetSelectTime = Time.time;
                }
                else
                {
                    // Make it so they have to center on the target
                    // for a few seconds before able to fire the torpedo
                    float diff = Time.time - _targetSelectTime;
                    // For example, a ship selected at 10.0 s allows firing from 13.0 s onward, if
                    // the hold is unbroken.
                    if (diff < 3.0f)
                    {
                        _submarine.setFireSolutionReady(false);
                    }
                    else
                    {
                        _submarine.setFireSolutionReady(true);
                    }
                }
            }
            else if (targetTransform == _lastTarget)
            {
                // Hitting the last target once it is sinking restarts the timer and drops the
                // submarine's target.
                _targetSelectTime = Time.time;
                _submarine.setTarget(null);
            }
        }
        else
        {
            // When nothing is hit, the target is dropped only within 3 s of selection. After a
            // full hold, the target and fire state are not changed here.
            float diff = Time.time - _targetSelectTime;
            if (diff < 3.0f)
            {
                _targetSelectTime = Time.time;
                _submarine.setTarget(null);
            }
        }

        // This check comes after targeting, so targets keep updating while a dialog is up. Only
        // turning is blocked.
        if (_dialogManager.showDialog())
        {
            return;
        }

        if (Input.GetMouseButton(0))
        {
            // Scaled to a 720-pixel-high screen, so the drag band and turn speed match at any
            // resolution.
            float scale = Screen.height / 720.0f;
            float mouseX = Input.mousePosition.x / scale;
            float mouseY = Input.mousePosition.y / scale;
            
            // If they press in and have it stay while moving, then
            // we apply the delta
            if (!_mousePressed)
            {
                // The first frame of a press plays the click and seeds _lastMouseX, so that
                // frame's delta is zero.
                _turnPeriscopeSoundClick.Play();
                _mousePressed = true;
                _lastMouseX = mouseX;
            }
            _mouseDeltaX = _lastMouseX - mouseX;
            _lastMouseX = mouseX;

            // Only handle the drag inside the middle band of the screen
            if (mouseY > 220 && mouseY < 640)
            {
                // The turn sound starts once per press, on the first move over 1 reference pixel.
                // It stops on release.
                if (Mathf.Abs(_mouseDeltaX) > 1.0f && !_turnPeriscopeSoundStarted)
                {
                    _turnPeriscopeSoundStarted = true;
                    _turnPeriscopeSound.Play();
                }

                // Scale the movement speed, and invert it
                turnDelta = -_mouseDeltaX / 5;
            }
        }
        else
        {
            _turnPeriscopeSoundStarted = false;
            _turnPeriscopeSound.Stop();
            if (_mousePressed)
            {
                // The release click plays only if a press was in progress.
                _turnPeriscopeSoundClick.Play();
            }

            _mousePressed = false;
        }

        transform.Rotate(Vector3.up, turnDelta);
    }
}

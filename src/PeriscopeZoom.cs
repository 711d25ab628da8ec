/*
 * Cycles the periscope camera through four zoom levels when the player clicks this button in
 * periscope view, and copies the level into Globals._periscopeZoom. Update does nothing while a
 * dialog is shown or in map view. A click is handled only on the first frame of a press, and
 * _mousePressed clears only on release. The current level then sets the field of view and the
 * button sprite.
 */
using UnityEngine;

public class PeriscopeZoom : MonoBehaviour
{
    public Camera _camera = null;
    public Camera _periscopeCamera = null;
    private ViewStateManager _viewStateManager = null;
    private DialogManager _dialogManager = null;
    private tk2dSprite _sprite = null;

    private bool _mousePressed = false;
    /// <summary>
    /// The zoom level runs from 1 to 4, and each step halves the field of view, from 60 down to 7.5
    /// degrees.
    /// </summary>
    private int _currentZoom = 1;

    void Start()
    {
        _viewStateManager = GameObject.Find("ViewStateManager").GetComponent<ViewStateManager>();
        _dialogManager = GameObject.Find("DialogManager").GetComponent<DialogManager>();
        _sprite = this.GetComponent<tk2dSprite>();

        _mousePressed = false;
        _currentZoom = 1;
        Globals._periscopeZoom = _currentZoom;
    }

    void Update()
    {
        if (_dialogManager.showDialog())
        {
            return;
        }

        ViewStateManager.State state = _viewStateManager.getCurrentState();
        bool isPeriscopeView = (state == ViewStateManager.State.PeriscopeView);
        bool isMapView = (state == ViewStateManager.State.MapView);

        if (isMapView)
        {
            return;
        }

        if (isPeriscopeView && !_mousePressed && Input.GetMouseButton(0))
        {
            _mousePressed = true;
            // If pressing while on the big button, then we toggle the zoom
            // and move on with life
            float x = Input.mousePosition.x;
            float y = Input.mousePosition.y;
            
            Vector3 button = _camera.WorldToScreenPoint(transform.position);
            // Offsets are scaled to a 720-pixel-high reference screen, so the 35-unit hit box
            // keeps its size relative to screen height. For example, on a 1440-high screen a click
            // 60 pixels right of the button gives 30, which counts as a hit.
            float scale = Screen.height / 720.0f;
            float xscreen = (x - button.x) / scale;
            float yscreen = (y - button.y) / scale;
            // A miss returns with _mousePressed still set, so sliding the held press onto the
            // button cannot toggle the zoom.
            if (Mathf.Abs(xscreen) > 35 || Mathf.Abs(yscreen) > 35)
            {
                // Don't do anything
                return;
            }
            _currentZoom++;
            if (_currentZoom > 4)
            {
                _currentZoom = 1;
            }
            Globals._periscopeZoom = _currentZoom;
        }
        else if (!Input.GetMouseButton(0))
        {
            _mousePressed = false;
        }

        if (isPeriscopeView)
        {
            switch(_currentZoom)
            {
            case 1:
                _periscopeCamera.fieldOfView = 60.0f;
                _sprite.SetSprite("button_zoom_1");
                break;
            case 2:
                _periscopeCamera.fieldOfView = 30.0f;
                _sprite.SetSprite("button_zoom_2");
                break;
            case 3:
                _periscopeCamera.fieldOfView = 15.0f;
                // Levels 3 and 4 show the 4x and 8x sprites, matching how much the field of view
                // has shrunk from 60 degrees.
                _sprite.SetSprite("button_zoom_4");
                break;
            case 4:
                _periscopeCamera.fieldOfView = 7.5f;
                _sprite.SetSprite("button_zoom_8");
                break;
            }
        }
    }
}

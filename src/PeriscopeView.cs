/*
 * Shows the periscope overlay sprite only while the view state is PeriscopeView and hides its
 * renderer in every other state. While it is shown, each frame picks the day or night sprite based
 * on the sky light's intensity.
 */
using UnityEngine;

public class PeriscopeView : MonoBehaviour
{
    private ViewStateManager _viewStateManager = null;
    private tk2dSprite _sprite = null;

    // The sky directional light component
    private Light _todSkyLight = null;

    void Start()
    {
        _viewStateManager = GameObject.Find("ViewStateManager").GetComponent<ViewStateManager>();
        _sprite = this.GetComponent<tk2dSprite>();

        GameObject todSkyLight = GameObject.FindWithTag("Sky Dome Light");
        _todSkyLight = todSkyLight.GetComponent<Light>();

        // Starts hidden so nothing is drawn before the first Update has checked the view state.
        this.gameObject.GetComponent<Renderer>().enabled = false;
    }

    void Update()
    {
        ViewStateManager.State state = _viewStateManager.getCurrentState();
        bool isPeriscopeView = (state == ViewStateManager.State.PeriscopeView);
        if (isPeriscopeView)
        {
            this.gameObject.GetComponent<Renderer>().enabled = true;
        }
        else
        {
            this.gameObject.GetComponent<Renderer>().enabled = false;
            return;
        }

        // An intensity of exactly 0.2 or less selects the night sprite.
        if (_todSkyLight.intensity > 0.2f)
        {
            _sprite.SetSprite("periscopeview");
        }
        else
        {
            _sprite.SetSprite("periscopeview_night");
        }
    }
}

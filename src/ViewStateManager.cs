using UnityEngine;

/// <summary>
/// The patrol's current view. Each switch enables that view's camera alone, so Camera.main is the
/// camera the view renders with; the map view shows no 3D camera.
/// </summary>
public class ViewStateManager : MonoBehaviour
{
	public enum State
	{
		StandardView,
		BridgeView,
		GunView,
		PeriscopeView,
		UZOView,
		MapView,
		SystemView,
		LogView,
		CommandCenterView
	}

	public Camera _outerCamera;
	public Camera _bridgeCamera;
	public Camera _periscopeCamera;
	public Camera _systemCamera;

	private State _currentState = State.StandardView;

	void Start()
	{
		switchToStandardView();
	}

	public State getCurrentState() { return _currentState; }

	public void switchToStandardView() { switchTo(State.StandardView, _outerCamera); }

	public void switchBridgeView() { switchTo(State.BridgeView, _bridgeCamera); }

	public void switchGunView() { switchTo(State.GunView, _bridgeCamera); }

	public void switchPeriscopeView() { switchTo(State.PeriscopeView, _periscopeCamera); }

	public void switchMapView() { switchTo(State.MapView, null); }

	public void switchSystemView() { switchTo(State.SystemView, _systemCamera); }

	private void switchTo(State state, Camera camera)
	{
		_currentState = state;
		_outerCamera.enabled = (camera == _outerCamera);
		_bridgeCamera.enabled = (camera == _bridgeCamera);
		_periscopeCamera.enabled = (camera == _periscopeCamera);
		_systemCamera.enabled = (camera == _systemCamera);
	}
}

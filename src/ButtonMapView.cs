/// <summary>
/// Button that switches to the map view.
/// </summary>
public class ButtonMapView : ButtonSwitchView
{
	protected override string getSpriteName()
	{
		return "button_mapview";
	}

	protected override void switchView(ViewStateManager viewStateManager)
	{
		viewStateManager.switchMapView();
	}
}

/// <summary>
/// Button that switches to the periscope view.
/// </summary>
public class ButtonPeriscopeView : ButtonSwitchView
{
	protected override string getSpriteName()
	{
		return "button_periscopeview";
	}

	protected override void switchView(ViewStateManager viewStateManager)
	{
		viewStateManager.switchPeriscopeView();
	}
}

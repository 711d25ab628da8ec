/// <summary>
/// Button that switches to the system view.
/// </summary>
public class ButtonSystemView : ButtonSwitchView
{
	protected override string getSpriteName()
	{
		return "button_systemview";
	}

	protected override void switchView(ViewStateManager viewStateManager)
	{
		viewStateManager.switchSystemView();
	}
}

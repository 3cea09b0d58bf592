/*
 * Closes settings and the dimming that OnHomeSettingClicked showed with them.
 */
using DraronexFramework.MVC;

public class OnSettingCloseClicked : Command
{
    public UI ui;

    public override void Execute(eDriven.Core.Events.Event evt)
    {
        ui.dimming.Hide();
        ui.settingUI.Hide();
    }
}

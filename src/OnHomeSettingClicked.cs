/*
 * Opens settings over the dimming layer; OnSettingCloseClicked hides both again.
 */
using DraronexFramework.MVC;

public class OnHomeSettingClicked : Command
{
    public UI ui;

    public override void Execute(eDriven.Core.Events.Event evt)
    {
        ui.dimming.Show();
        ui.settingUI.Show();
    }
}

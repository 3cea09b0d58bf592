/*
 * Swaps settings for the language panel; OnLanguageCloseClicked swaps them back.
 */
using DraronexFramework.MVC;

public class OnSettingLanguageClicked : Command
{
    public UI ui;

    public override void Execute(eDriven.Core.Events.Event evt)
    {
        ui.settingUI.Hide();
        ui.languageUI.Show();
    }
}

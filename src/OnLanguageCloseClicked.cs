using DraronexFramework.MVC;

/// <summary>
/// Closes the language panel and returns to the settings, which show the new language.
/// </summary>
public class OnLanguageCloseClicked : Command
{
    public UI ui;

    public override void Execute(eDriven.Core.Events.Event evt)
    {
        ui.languageUI.Hide();
        ui.settingUI.Show();
    }
}

using DraronexFramework.MVC;

/// <summary>
/// Redoes the text of every panel in the language just chosen; LanguageUI redoes its own.
/// </summary>
public class OnLanguageChanged : Command
{
    public UI ui;

    public override void Execute(eDriven.Core.Events.Event evt)
    {
        ui.ResetText();
    }
}

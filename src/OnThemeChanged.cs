using DraronexFramework.MVC;

/// <summary>
/// Makes the event's theme the current one and shows its look.
/// </summary>
public class OnThemeChanged : Command
{
    public GameController gameController;
    public SnapFitCamera snapFitCamera;

    public override void Execute(eDriven.Core.Events.Event evt)
    {
        GamePlayEvent eventObject = evt as GamePlayEvent;

        // Set at once: HomeUI reads the current theme's price right after dispatching this.
        gameController.CurrentTheme = eventObject.themeData;

        snapFitCamera.ApplyTheme(eventObject.themeData);
    }
}

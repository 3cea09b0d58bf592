using DraronexFramework.MVC;

/// <summary>
/// Leaves the result screen for the title, which resets the game for the next run.
/// </summary>
public class DoRestartGame : Command
{
    public UI ui;

    public override void Execute(eDriven.Core.Events.Event evt)
    {
        // The result keeps input blocked until its sequence has finished.
        if (ui.IsBlocked)
        {
            return;
        }

        ui.resultUI.Hide();

        CommandManager.DispatchEvent(new GamePlayEvent("DoStartTitle"));
    }
}

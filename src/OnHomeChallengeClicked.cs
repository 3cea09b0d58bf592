/*
 * Command that opens the challenge list from the home screen.
 */
using DraronexFramework.MVC;

public class OnHomeChallengeClicked : Command
{
    public UI ui;

    public override void Execute(eDriven.Core.Events.Event evt)
    {
        ui.challengeUI.Show();
    }
}

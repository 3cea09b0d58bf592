using DraronexFramework.MVC;

/// <summary>
/// Closes the challenge list: play goes back to the normal play data and home follows swipes
/// again.
/// </summary>
public class OnChallengeCloseClicked : Command
{
    public DataManager dataManager;

    public UI ui;

    public override void Execute(eDriven.Core.Events.Event evt)
    {
        ui.challengeUI.Hide();

        dataManager.gamePlayData = dataManager.normalGamePlayData;

        ui.homeUI.updateEnabled = true;
    }
}

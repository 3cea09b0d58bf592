/*
 * Command that shows the leaderboard through SocialManager's Social API call.
 */
using DraronexFramework.MVC;

public class OnResultScoreClicked : Command
{
    public SocialManager socialManager;

    public override void Execute(eDriven.Core.Events.Event evt)
    {
        socialManager.ShowLeaderBoard();
    }
}

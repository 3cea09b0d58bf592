using DraronexFramework.MVC;

/// <summary>
/// Handles a tap during play: a piece that fits the block below is inserted (or completes the
/// challenge), otherwise the insert fails.
/// </summary>
public class OnTapped : Command
{
    public GameController gameController;
    public DataManager dataManager;

    public UI ui;
    public BlockHolder blockHolder;

    public override void Execute(eDriven.Core.Events.Event evt)
    {
        // Taps count only while a piece is waiting for one; the handlers below leave this phase at
        // once, so a second dispatch of the same tap does nothing.
        if (gameController.CurrentPhase != GamePhase.Waiting && gameController.CurrentPhase != GamePhase.Tutorial)
        {
            return;
        }

        if (gameController.IsPaused || ui.IsBlocked)
        {
            return;
        }

        if (blockHolder.NextBlock.CheckFitting(blockHolder.CurrentBlock, dataManager.gamePlayData.fitThreshold))
        {
            // OnChallengeSucceed counts this fit itself, so the score reaches the target with it.
            if (dataManager.gamePlayData.gamePlayMode == GamePlayData.GamePlayMode.Challenge && gameController.CurrentScore + 1 == dataManager.gamePlayData.challengeScore)
            {
                CommandManager.DispatchEvent(new GamePlayEvent("OnChallengeSucceed"));
            }
            else
            {
                CommandManager.DispatchEvent(new GamePlayEvent("OnInsertSucceed"));
            }
        }
        else
        {
            CommandManager.DispatchEvent(new GamePlayEvent("OnInsertFailed"));
        }
    }
}

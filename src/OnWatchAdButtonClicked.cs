using DraronexFramework.MVC;

/// <summary>
/// Plays the rewarded ad offered on the result screen and grants its coins when it was watched.
/// </summary>
public class OnWatchAdButtonClicked : Command
{
    public GameController gameController;
    public DataManager dataManager;
    public ADSManager adsManager;

    public UI ui;

    public override void Execute(eDriven.Core.Events.Event evt)
    {
        ui.Block();
        ui.watchAdUI.Hide();
        ui.popupDimming.Hide();

        // The game stays paused while the ad runs; both answers resume it.
        gameController.Pause();
        adsManager.OnAdsSucceed = delegate
        {
            gameController.Resume();
            ui.DisBlock();
            CommandManager.DispatchEvent(new GamePlayEvent("OnCoinReceived", dataManager.configurationData.rewardAdCoin));
        };
        adsManager.OnAdsFailed = delegate
        {
            gameController.Resume();
            ui.DisBlock();
        };
        adsManager.ShowRewardedVideo();
    }
}

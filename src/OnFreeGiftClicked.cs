using DraronexFramework.MVC;
using DraronexFramework.Utils;

/// <summary>
/// Opens the free gift on the result screen: the gift animation, then its coins.
/// </summary>
public class OnFreeGiftClicked : Command
{
    public DataManager dataManager;

    public UI ui;

    public override void Execute(eDriven.Core.Events.Event evt)
    {
        ui.Block();
        ui.resultUI.HideFreeGift();
        ui.popupDimming.Show();

        ui.freeGiftUI.Alpha = 1f;
        ui.freeGiftUI.PlayAnimation();

        // The animation bursts the coins at 1.3 s and its shake ends at 2.3 s; the coin popup
        // follows and hides the dimming when confirmed.
        DelayedCaller.DelayedCall(2.3f, delegate ()
        {
            ui.freeGiftUI.Alpha = 0f;
            ui.DisBlock();
            CommandManager.DispatchEvent(new GamePlayEvent("OnCoinReceived", dataManager.configurationData.rewardAdCoin));
        });
    }
}

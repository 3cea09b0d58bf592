using DraronexFramework.MVC;

/// <summary>
/// Unlocks the current theme when it is the one an Instagram visit unlocks.
/// </summary>
public class OnUnderBannerInstagramClicked : Command
{
    public GameController gameController;

    public override void Execute(eDriven.Core.Events.Event evt)
    {
        if (gameController.CurrentTheme.purchaseType == PurchaseType.Instagram)
        {
            CommandManager.DispatchEvent(new GamePlayEvent("OnThemePurchased", gameController.CurrentTheme));
        }
    }
}

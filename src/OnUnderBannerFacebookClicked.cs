using DraronexFramework.MVC;

/// <summary>
/// Unlocks the current theme when it is the one a Facebook visit unlocks.
/// </summary>
public class OnUnderBannerFacebookClicked : Command
{
    public GameController gameController;

    public override void Execute(eDriven.Core.Events.Event evt)
    {
        if (gameController.CurrentTheme.purchaseType == PurchaseType.Facebook)
        {
            CommandManager.DispatchEvent(new GamePlayEvent("OnThemePurchased", gameController.CurrentTheme));
        }
    }
}

using DraronexFramework.MVC;
using DraronexFramework.Utils;

/// <summary>
/// Buys the current theme with coins when the player has enough; otherwise the coins beep.
/// </summary>
public class OnHomeUnlockClicked : Command
{
    public GameController gameController;
    public DataManager dataManager;

    public UI ui;

    public override void Execute(eDriven.Core.Events.Event evt)
    {
        ThemeData themeData = gameController.CurrentTheme;

        if (dataManager.playerData.coin < themeData.price)
        {
            ui.coinUI.Beep();
            return;
        }

        // OnThemePurchased saves the spent coins with the theme.
        dataManager.playerData.coin -= themeData.price;
        ui.coinUI.ConsumeCoin(themeData.price);

        // The unlock starts once the button's 0.2 s press has played, so its shrink is not undone.
        ui.Block();
        DelayedCaller.DelayedCall(0.2f, delegate
        {
            ui.DisBlock();
            CommandManager.DispatchEvent(new GamePlayEvent("OnThemePurchased", themeData));
        });
    }
}

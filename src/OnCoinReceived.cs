/*
 * Grants a coin reward whose amount comes from the event's num. It logs the reward to analytics as
 * a source at once, but credits and saves the coins only when the player confirms the popup. Input
 * is blocked while the popup opens or closes and is unblocked 0.3 seconds later.
 */
using GameAnalyticsSDK;
using DraronexFramework.MVC;
using DraronexFramework.Utils;

public class OnCoinReceived : Command

    {
        public GameController gameController;

        public DataManager dataManager;

        public UI ui;

        public override void Execute(eDriven.Core.Events.Event evt)
        {
            // The event is assumed to be a GamePlayEvent carrying the amount; any other type would
            // make eventObject null.
            GamePlayEvent eventObject = evt as GamePlayEvent;
            GameAnalytics.NewResourceEvent(GAResourceFlowType.Source, "Coin", eventObject.num, "Reward", "Coin");
            ui.Block();
            ui.confirmPopupUI.OnConfirmClicked = delegate
            {
                ui.Block();
                ui.popupDimming.Hide();
                ui.confirmPopupUI.Hide();
                ui.coinUI.ShowImmediately();
                // The display is reset to the saved total before AddCoin is called, so the added
                // amount is shown on top of the current balance.
                ui.coinUI.SetCoin(dataManager.playerData.coin);
                ui.coinUI.AddCoin(eventObject.num);
                // The balance changes only inside the confirm callback, so nothing is saved until
                // the player accepts.
                dataManager.playerData.coin += eventObject.num;
                dataManager.SaveData();
                DelayedCaller.DelayedCall(0.3f, ui.DisBlock);
            };
            ui.popupDimming.Show();
            ui.confirmPopupUI.Show(dataManager.gameTextData.CoinReceived.Text.Replace("<coin>", eventObject.num.ToString()));
            DelayedCaller.DelayedCall(0.3f, ui.DisBlock);
        }
    }

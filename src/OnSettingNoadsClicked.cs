using DraronexFramework.MVC;

/// <summary>
/// Asks the store for the no-ads product; only a purchase the store confirms removes the ads.
/// </summary>
public class OnSettingNoadsClicked : Command
{
    public DataManager dataManager;
    public IAPManager iapManager;
    public ADSManager adsManager;

    public UI ui;

    public override void Execute(eDriven.Core.Events.Event evt)
    {
        ui.Block();

        iapManager.OnPurchaseSucceed = delegate
        {
            ui.DisBlock();
            dataManager.playerData.noads = true;
            dataManager.SaveData();
            adsManager.HideBanner();
            // Greys out the no-ads button.
            ui.settingUI.ResetText();
        };
        iapManager.OnPurchaseFail = delegate
        {
            ui.DisBlock();
        };
        iapManager.PurchaseProduct(dataManager.GetProductDataByType(ProductDataType.NO_ADS));
    }
}

using DraronexFramework.MVC;

/// <summary>
/// Gives the player the event's theme, saves it and shows the home screen's play button.
/// </summary>
public class OnThemePurchased : Command
{
    public DataManager dataManager;

    public UI ui;

    public override void Execute(eDriven.Core.Events.Event evt)
    {
        GamePlayEvent eventObject = evt as GamePlayEvent;

        eventObject.themeData.isAvailable = true;
        dataManager.playerData.AddTheme(eventObject.themeData);
        dataManager.SaveData();

        ui.homeUI.UnLock();
    }
}

using DraronexFramework.MVC;

/// <summary>
/// Replaces the player's data with new data, normalised as loaded data is, and saves it.
/// </summary>
public class OnSettingResetClicked : Command
{
    public DataManager dataManager;

    public override void Execute(eDriven.Core.Events.Event evt)
    {
        dataManager.playerData = new PlayerData();

        // Grants the free themes, sets the language and sound, and redoes the coins and texts.
        CommandManager.DispatchEvent(new GamePlayEvent("OnPlayerDataLoaded"));

        dataManager.SaveData();
    }
}

using UnityEngine;
using DraronexFramework.MVC;

/// <summary>
/// Turns sound on or off, saves the choice and applies it as OnPlayerDataLoaded does.
/// </summary>
public class OnSettingSoundClicked : Command
{
    public DataManager dataManager;

    public UI ui;

    public override void Execute(eDriven.Core.Events.Event evt)
    {
        dataManager.playerData.sound = !dataManager.playerData.sound;
        dataManager.SaveData();

        AudioListener.pause = !dataManager.playerData.sound;

        ui.settingUI.ResetText();
    }
}

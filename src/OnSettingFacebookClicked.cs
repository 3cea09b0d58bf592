/*
 * Command that opens configurationData.facebookLink with Application.OpenURL, as
 * SocialManager.OpenFaceBook does.
 */
using UnityEngine;
using DraronexFramework.MVC;

public class OnSettingFacebookClicked : Command
{
    public DataManager dataManager;

    public override void Execute(eDriven.Core.Events.Event evt)
    {
        Application.OpenURL(dataManager.configurationData.facebookLink);
    }
}

using UnityEngine;
using DraronexFramework.MVC;

/// <summary>
/// Applies the current quality's render height, keeping the aspect ratio of the screen at launch.
/// </summary>
public class OnQualityChanged : Command
{
    public GameController gameController;
    public DataManager dataManager;

    public override void Execute(eDriven.Core.Events.Event evt)
    {
        // Never renders above the screen's own height, e.g. 1280 on a 1080x1920 screen gives
        // 720x1280.
        float height = Mathf.Min(dataManager.CurrentQualityData.targetHeightResolution, gameController.OriginalScreenHeight);
        float width = gameController.OriginalScreenWidth * height / gameController.OriginalScreenHeight;
        Screen.SetResolution((int)width, (int)height, true);
    }
}

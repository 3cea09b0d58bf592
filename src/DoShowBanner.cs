/*
 * Shows the ad banner when a DoShowBanner event is dispatched.
 */
using DraronexFramework.MVC;

public class DoShowBanner : Command
{
    public ADSManager adsManager;

    public override void Execute(eDriven.Core.Events.Event evt)
    {
        adsManager.ShowBanner();
    }
}

/*
 * Registered by WakanModule, this command maps a notification to a WakanProxy call and does
 * nothing for any other case; the proxy must already be registered, or the as-cast yields null.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using ZALMERIOEngine.Managers;
using Managers.ModuleData;
/// <summary>
/// wakan命令
/// </summary>
public class WakanCommand : SimpleCommand
{
    public static string NAME = "WakanCommand";

    public override void Execute(INotification notification)
    {
        WakanProxy proxy = Facade.RetrieveProxy(WakanProxy.NAME) as WakanProxy;
        // Switches on Type rather than Name, so the sender must put WAKAN_ReQ_upgrade in the
        // notification's type.
        switch (notification.Type)
        {
            case WakanNotes.WAKAN_ReQ_upgrade:
                proxy.Requst_Wakan_Upgrade();
                break;
        }
    }
}

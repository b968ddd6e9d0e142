/*
 * Handles a login notification by fetching the registered LoginProxy and, when the notification
 * type is REQUEST_LOGIN, passing the notification body to its account login call; other types are
 * ignored.
 */
using PureMVC.Patterns;
using PureMVC.Interfaces;
using UnityEngine;
using ZALMERIOEngine.Log;

public class LoginCommand : SimpleCommand
{
    public static string NAME = "LoginCommand";

    public override void Execute(INotification notification)
    {
        ZALMERIOEngine.Log.Logger.Log("-----------LoginCommand--------");
        var proxy = Facade.RetrieveProxy(LoginProxy.NAME) as LoginProxy;
        switch (notification.Type)
        {
            case LoginNotes.REQUEST_LOGIN:
                proxy.AccoutLogin(notification.Body);
                break;
           
        }
    }
}

/*
 * Maps dungeon requests to DungeonsProxy calls. It picks the action by the notification's type
 * rather than its name, since every request is sent under DungeonsCommand.NAME.
 */
using System;
using UnityEngine;

using PureMVC.Patterns;
using PureMVC.Interfaces;

using ZALMERIOEngine.Utils;
using ZALMERIOEngine.Managers.Helper;
using ZALMERIOEngine.Managers;
using ZALMERIOEngine;
using NetAS;
using NetProtocol;
using Config;

public class DungeonsCommand : SimpleCommand
{
    public static new string NAME = "DungeonsCommand";
	
	public override void Execute(INotification notification)
    {
        DungeonsProxy proxy = Facade.RetrieveProxy(DungeonsProxy.NAME) as DungeonsProxy;

        // Bodies per type: a dungeon ID string for enter, an int chapter number for the
        // chapter-award request, and none for the others; unknown types do nothing.
        switch (notification.Type)
        {
            case DungeonsNotes.DUNGEONS_ENTER:
                proxy.EnterDungeons(notification.Body as string);
                break;
            case DungeonsNotes.DUNGEONS_QUIT:
                proxy.QuitDungeons();
                break;
            case DungeonsNotes.DUNGEONS_RequestLatestAllInfo:
                proxy.GetAllDungeonsInfo();
                break;
            case DungeonsNotes.DUNGEONS_RequestChapterAwareInfo:
                proxy.GetDungeonsChapterAwareInfo((int)notification.Body);
                break;
        }
    }

   

}

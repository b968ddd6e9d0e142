using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using PureMVC.Patterns;
using PureMVC.Interfaces;

using ZALMERIOEngine;
using ZALMERIOEngine.Managers;
using ZALMERIOEngine.Managers.Helper;
using NetAS;
using NetProtocol;
using Config;

public class DungeonsMediator : Mediator
{
    public static new string NAME = "DungeonsMediator";
	
	
	/// <summary>
	/// The view at the scene's birthPos.
	/// </summary>
	private DungeonsView _UI;
	private bool everInited;
	

	#region Initialize & CleanUp
	/// <summary>
	/// The data argument is accepted but not stored.
	/// </summary>
	public DungeonsMediator(object data) : base(NAME)
	{
		_UI = (Scene.Instance as DungeonsScene).birthPos.GetComponent<DungeonsView>();
	}

    /// <summary>
    /// Only the show-panel note reaches this mediator; other dungeon notes go through
    /// DungeonsCommand.
    /// </summary>
    public override IList<string> ListNotificationInterests()
    {
		List<string> notifys = new List<string>();
        notifys.Add(DungeonsNotes.DUNGEONS_SHOW_PANEL);
		return notifys;
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case DungeonsNotes.DUNGEONS_SHOW_PANEL:
                OnShowPanel();
				break;
		}
    }

    /// <summary>
    /// Opens the view as PanelUI_Base opens a panel: _Init the first time, _Opened every time.
    /// </summary>
    private void OnShowPanel()
    {
        if (!everInited) { everInited = true; _UI.SendMessage("_Init"); }
        _UI.SendMessage("_Opened");
    }

    /// <summary>
    /// Connects the socket and asks for the dungeon list once it is up; the panel opens when the
    /// list (32004, after the 32007 attempts and awards) has arrived.
    /// </summary>
    public override void OnRegister()
    {
        EventManager.instance.AddEventListener(EventManager.instance, "socket_onConnect", OnSocketConnect);
        ProtocolManager.instance.AddProtocolListent(CommandCode.DUNGEON_INFO_RESP, OnDungeonInfos);
        SocketManager.instance.Connect(GameConfig.socketTest_ip, GameConfig.socketTest_port);
    }

    public override void OnRemove()
    {
        EventManager.instance.RemoveEventListener(EventManager.instance, "socket_onConnect", OnSocketConnect);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.DUNGEON_INFO_RESP, OnDungeonInfos);
    }

    private void OnSocketConnect(params object[] args)
    {
        Facade.SendNotification(DungeonsCommand.NAME, null, DungeonsNotes.DUNGEONS_RequestLatestAllInfo);
    }

    private void OnDungeonInfos(params object[] args)
    {
        Facade.SendNotification(DungeonsNotes.DUNGEONS_SHOW_PANEL);
    }

	#endregion
}

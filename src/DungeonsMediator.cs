using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using PureMVC.Patterns;
using PureMVC.Interfaces;

using ZALMERIOEngine;
using ZALMERIOEngine.Managers.Helper;
using NetAS;
using NetProtocol;
using Config;

public class DungeonsMediator : Mediator
{
    public static new string NAME = "DungeonsMediator";
	
	
	/// <summary>
	/// _UI is declared but never assigned here.
	/// </summary>
	private DungeonsView _UI;
	

	#region Initialize & CleanUp
	/// <summary>
	/// The data argument is accepted but not stored.
	/// </summary>
	public DungeonsMediator(object data) : base(NAME)
	{
		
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

    private void OnShowPanel()
    {
    }

    public override void OnRegister()
    {
    }

    public override void OnRemove()
    {
    }

	#endregion
}

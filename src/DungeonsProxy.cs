/*
 * Turns dungeon actions into server messages sent through ProtocolManager: enter, leave, a request
 * for all dungeon info, and a request for one chapter's award. It holds no state and handles no
 * replies.
 */
using PureMVC.Patterns;
using PureMVC.Interfaces;
using ZALMERIOEngine.Managers;
using Debug = ZALMERIOEngine.Log.Logger;
using ZALMERIOEngine.Managers.Helper;
using NetAS;
using NetProtocol;
using Config;

public class DungeonsProxy : Proxy
{
    public static new string NAME = "DungeonsProxy";

	#region Initialize & CleanUp
	public DungeonsProxy() : base(NAME)
	{		
	}
	#endregion

	#region function
    internal void QuitDungeons()
    {
        Debug.Log("-------------QuitDungeons--------------");
        ProtocolManager.instance.SendMessage(CommandCode.DUNGEON_LEAVE_REQ, null);
    }

    internal void EnterDungeons(string dungeonID)
    {
        Debug.Log("-------------EnterDungeons--------------"+dungeonID);

        DungeonEnterReq req = new DungeonEnterReq();
        // int.Parse throws a FormatException for a non-numeric ID. The view sends
        // dungeonsSelectedID converted with ToString, so "1003" comes back as 1003, and the layer
        // is always 0.
        req.dungeon_id = int.Parse(dungeonID);
        req.dungeon_layer = 0;
        ProtocolManager.instance.SendMessage(CommandCode.DUNGEON_ENTER_REQ, req);
    }

    internal void GetAllDungeonsInfo()
    {
        Debug.Log("~~~~~~~~~~ setnt request all DungeonInfos!");
        ProtocolManager.instance.SendMessage(CommandCode.DUNGEON_INFO_REQ, null);
    }

    internal void GetDungeonsChapterAwareInfo(int chapterID)
    {
        Debug.Log("---------- setnt request dungeon chapter ware info!");
        DungeonMainLineAwardReq req = new DungeonMainLineAwardReq();
        // The cast to short keeps only the low 16 bits, so chapter numbers above 32767 wrap.
        req.chapter = (short)chapterID;
        ProtocolManager.instance.SendMessage(CommandCode.DUNGEON_MAIN_LINE_AWARD_REQ, req);
    }
}
#endregion

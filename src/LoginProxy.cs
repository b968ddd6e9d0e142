/*
 * Connects the login socket and keeps it alive with a heartbeat. OnRegister subscribes to the
 * socket connect event and to replies on two test commands, and AccoutLogin connects to the server
 * and port in a LoginInfo. Once connected, _OnConnectSocket sends a hello message, marks the
 * heartbeat as begun in AccountLoginDataManager and starts the heartbeat coroutine. OnRemove
 * undoes the subscriptions and stops the heartbeat.
 */
using UnityEngine;
using System.Collections;

using PureMVC.Patterns;
using ZALMERIOEngine.Managers;
using ZALMERIOEngine.Utils;
using ZALMERIOEngine.Log;
using NetAS;
using NetProtocol;
using Config;

public class LoginProxy : Proxy
{
	public static new string NAME = "LoginProxy";
	
	//heartCheck
	private Task_coroutine tc_heartCheck;
	
	//--- funcs ---
	
	public LoginProxy() : base(NAME){}
	public override void OnRegister()
	{
        EventManager.instance.AddEventListener(EventManager.instance, "socket_onConnect", _OnConnectSocket);

        //add cmd and listener
        ProtocolManager.instance.AddProtocolListent(CommandCode.test_myInfo_getServerTime, _OnRecivedInfoFormServer_getServerTime);
        //add cmd and listener
        ProtocolManager.instance.AddProtocolListent(CommandCode.test_myInfo_helloFromU3D, _OnRecivedInfoFormServer_helloFromU3D);
	}
	public override void OnRemove()
	{
		EventManager.instance.RemoveEventListener(EventManager.instance, "socket_onConnect", _OnConnectSocket);

        //remove cmd and listener
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.test_myInfo_getServerTime, _OnRecivedInfoFormServer_getServerTime);

        //remove cmd and listener
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.test_myInfo_helloFromU3D, _OnRecivedInfoFormServer_helloFromU3D);

		// The heartbeat loop of this proxy ends with it.
		if (tc_heartCheck != null) tc_heartCheck.Stop();
		AccountLoginDataManager.instance.beganHeartBeat = false;
	}
	
	public void AccoutLogin(object body)
	{
        // The body must be a LoginInfo; any other type makes this cast throw an
        // InvalidCastException.
        LoginInfo info = (LoginInfo)body;
        SocketManager.instance.Connect(info.serverName, info.port);
	}

	//send_msg after connect
	private void _OnConnectSocket(params object[] args)
	{
        TestSendToServer_helloFromU3D();

        // beganHeartBeat is set before the loop starts and is reset in OnRemove.
        AccountLoginDataManager.instance.beganHeartBeat = true;
		// The heartbeat coroutine re-creates itself after each 5 second wait, so one connect
		// starts a send loop on command 10006 until OnRemove; the loop of an earlier link stops here.
		if (tc_heartCheck != null) tc_heartCheck.Stop();
		tc_heartCheck = new Task_coroutine(Cortine_TestSendToServer_heartCheck(), true);
	}



	#region build and send msg functions
	private void TestSendToServer_helloFromU3D()
	{
		TestReq req = new TestReq();
		req.my_name = "come form u3dClient_hello!!";
		ProtocolManager.instance.SendMessage(CommandCode.test_myInfo_helloFromU3D, req);
	}

	IEnumerator Cortine_TestSendToServer_heartCheck()
	{
		TestSendToServer_heartCheck();
		// The wait comes from GameConfig.heartInfo_interval_server, in seconds, as WaitForSeconds
		// takes them.
		yield return new WaitForSeconds(GameConfig.heartInfo_interval_server);
		// Each pass ends by starting a new Task_coroutine on a fresh iterator and storing it in
		// tc_heartCheck. The field therefore always points to the live link, so the Stop calls
		// reach the running loop.
		tc_heartCheck = new Task_coroutine(Cortine_TestSendToServer_heartCheck(), true);
	}

	private void TestSendToServer_heartCheck()
	{
		TestReq req = new TestReq();
		req.my_name = "request form u3dClient_heartCheck!!";
		ProtocolManager.instance.SendMessage(10006, req);
	}

	#endregion

	#region handle msg functions
	private void _OnRecivedInfoFormServer_getServerTime(params object[] args)
	{
		// Reply handlers get a status in args[0], where 0 means success with the TestReq reply in
		// args[1]; any other status is only logged.
		if((int)args[0] == 0)
		{
            TestReq reply = args[1] as TestReq;

			Debug.Log("reciveInfo cmd->getServerTime------------------------------>" + reply.my_name);
        }
        else
        {
            Debug.Log("------ _On Error cmd->getServerTime------");
        }
    }
	
	private void _OnRecivedInfoFormServer_helloFromU3D(params object[] args)
	{
		if((int)args[0] == 0)
		{
            TestReq reply = args[1] as TestReq;

			Debug.Log("reciveInfo cmd->helloFromU3D------------------------------>" + reply.my_name);
        }
        else
        {
            Debug.Log("------ _On Error cmd->helloFromU3D------");
        }
    }
	#endregion
}

/*
 * Wraps a command's send and receive in a timeout manager so that a reply arriving after the
 * request window closes is ignored. SendPackage stores the package and hands two callbacks to
 * NetRequestTimeOutManager: the start callback sends, and the stop callback closes the window for
 * replies. ReadPackage acts only while that window is open. It reports every outcome back through
 * End_NetRequest and notifies listeners only when the package has a body, a result type is set and
 * the error code is zero.
 */
using System;

using ZALMERIOEngine.Net.Sockets;
using ZALMERIOEngine.Net.Protocol;

public class CommandTimeover:Command {
	private PackageOut _sendPkgOut;

	/******************* 网络超时设定 ***********************/
	private NetRequestTimeOutManager NRTOManaIns_command;
	private bool inReciveDataState=true;//标识请求过程中的请求数据接收状态，避免网络超时后重复响应
	/// <summary>
	/// _isAutoRedoQuest is read only after base() has run, so the manager's flag follows the value
	/// it holds at that point.
	/// </summary>
	public CommandTimeover():base()
	{
		//初始化命令类
		if(_isAutoRedoQuest)
			NRTOManaIns_command=new NetRequestTimeOutManager(true);
		else
			NRTOManaIns_command=new NetRequestTimeOutManager(false);
	}
	public override void SendPackage (PackageOut pkg)
	{
		//网络超时检测
		_sendPkgOut = pkg;
		NRTOManaIns_command.Start_NetRequest (StartRequest_SendPackage, StopRequest_SendPackage);
	}
	
	private void StartRequest_SendPackage ()
	{
		inReciveDataState = true;
		base.SendPackage (_sendPkgOut);
	}
	
	private void StopRequest_SendPackage ()
	{
		inReciveDataState = false;
	}

	/// <summary>
	/// 读取服务器包
	/// </summary>
	/// <param name="pkg">读取后的包 </param>
	public override void ReadPackage (PackageIn pkg)
	{
		if (inReciveDataState) {
			if (pkg == null) {
				NRTOManaIns_command.End_NetRequest (false, "Error: Package is null when ReadPackage.", 
				                               NetRequestTimeOutManager.NetExceType.NetLinkExce, string.Empty);
				throw new Exception ("Error: Package is null when ReadPackage.");
			}
				
			if (!pkg.HasBody() || _resultType == null) {
				NRTOManaIns_command.End_NetRequest (false, pkg.errCode.ToString (), 
				                               NetRequestTimeOutManager.NetExceType.NetLinkExce, string.Empty);
			}
			else {
				if (pkg.errCode == 0) {
					object msg = PackageConverter.PackageToObject (pkg, _resultType);
							
					Notify (new object[]{pkg.errCode,msg});
					// The flag is cleared before End_NetRequest, so a duplicate reply for the same
					// request is dropped by the check above; the failure paths leave it set.
					inReciveDataState = false;
					NRTOManaIns_command.End_NetRequest (true, string.Empty, 
					                               NetRequestTimeOutManager.NetExceType.NetLinkExce, string.Empty);
				}
				else {
					NRTOManaIns_command.End_NetRequest (false, pkg.errCode.ToString (), 
					                               NetRequestTimeOutManager.NetExceType.NetLinkExce, string.Empty);
				}
			}
		}
		
	}
}

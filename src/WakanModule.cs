/*
 * Wires the Wakan module. _Start initializes WakanDataManager, then registers the proxy ahead of
 * the mediator and the command, and the command looks that proxy up by name. _Dispose removes all
 * three by the same names.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using ZALMERIOEngine.Managers.Helper;
using ZALMERIOEngine.Managers;

/// <summary>
/// Wakan模块
/// </summary>
public class WakanModule : BaseModule
{
	public WakanModule() : base("Wakan"){ }

	/// <summary>
	/// 模块启动的时候必须重载的
	/// </summary>
	protected override void _Start()
	{
		WakanDataManager.instance.Init();
		facade.RegisterProxy(new WakanProxy());
        facade.RegisterMediator(new WakanMediator(_data));
        facade.RegisterCommand(WakanCommand.NAME, typeof(WakanCommand));
	}

	/// <summary>
	/// 模块退出的时候必须重载的
	/// </summary>
	protected override void _Dispose()
	{
		facade.RemoveProxy(WakanProxy.NAME);
        facade.RemoveMediator(WakanMediator.NAME);
        facade.RemoveCommand(WakanCommand.NAME);
    }
}

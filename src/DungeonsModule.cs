/*
 * Sets up the dungeon feature when the module starts: it loads the dungeon data, then registers
 * proxy, mediator and command with the facade, and it removes all three by name on dispose.
 */
using UnityEngine;

using ZALMERIOEngine;
using ZALMERIOEngine.Managers;
using ZALMERIOEngine.Managers.Helper;
using ZALMERIOEngine.Utils;

using PureMVC.Patterns;
using PureMVC.Interfaces;
using NetAS;
using NetProtocol;
using Config;

public class DungeonsModule : BaseModule
{

    public DungeonsModule() : base("Dungeons")
    {
    }

    protected override void _Start()
    {
        DungeonDataManager.instance.Init();
        facade.RegisterProxy(new DungeonsProxy());
        // The mediator's OnRegister starts the socket connection; the proxy is already registered
        // by then.
        facade.RegisterMediator(new DungeonsMediator(_data));
        facade.RegisterCommand(DungeonsCommand.NAME,typeof(DungeonsCommand));
    }

    protected override void _Dispose()
    {
        facade.RemoveProxy(DungeonsProxy.NAME);
        facade.RemoveMediator(DungeonsMediator.NAME);
        facade.RemoveCommand(DungeonsCommand.NAME);
    }
}

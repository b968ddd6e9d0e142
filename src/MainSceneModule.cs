/*
 * Registers the main scene's proxy, mediator and command with the PureMVC facade on start and
 * removes the same three by their NAME constants on dispose. Because the mediator is built at
 * start, the scene must already exist.
 */
using UnityEngine;
using ZALMERIOEngine.Managers.Helper;
using PureMVC.Interfaces;


public class MainSceneModule : BaseModule
{
    public MainSceneModule() : base(SceneConfig.SceneName.MainScene.ToString())
    {
    }

    protected override void _Start()
    {
        facade.RegisterProxy(new MainSceneProxy());
        facade.RegisterMediator(new MainSceneMediator(_data));
        facade.RegisterCommand(MainSceneCommand.NAME, typeof(MainSceneCommand));
    }

    protected override void _Dispose()
    {
        facade.RemoveProxy(MainSceneProxy.NAME);
        facade.RemoveMediator(MainSceneMediator.NAME);
        facade.RemoveCommand(MainSceneCommand.NAME);
    }
}

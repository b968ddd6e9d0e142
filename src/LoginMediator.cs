/*
 * Mediator for the login screen. On construction it requires the active scene to be a LoginScene
 * and takes the LoginView component from that scene's birth position object. It subscribes to no
 * notifications, and its handler and register and remove hooks do nothing, so holding the scene
 * and view references is its whole effect.
 */
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;

using ZALMERIOEngine.Log;

// 组织视图（界面）对象，如：注册观察者来响应视图对象的事件通知，处理与视图对象的直接交互，
// 从视图获取数据及将执行结果更新到视图上。一般情况下，根据不同的显式界面区域，设置一个Mediator， ExampleMediator。
// Mediator可以注册多个通知，这些通知可以是组件间全局通知，如用户登录通知、数据变更通知等，也可以是模块内部的组件的局部通知， 
// 如按钮事件；Mediator也可以发送通知，可以发送全局通知，也可以发送模块内部的局部通知；
// Mediator知道Facade的存在对MVC带来简便，但主要是提供了对core actors访问的通路。Mediator使用Facade的方式和Command使用Facade的方式一致。
// Mediator的工作是处理界面显示和用户输入。在你的应用程序中并不是所有的Mediator都于View Component交互。
// 你也会根据功能主块（Function Chunks)创建Mediator，由Mediator 负责View Component和功能主块的操作。
// 大部分UI 交互是借由Proxy来完成的。Mediator 不会直接和Model（数据）交互；它把数据相关的问题交托给了Proxy。
public class LoginMediator : Mediator
{
    /// <summary>
    /// new hides the base Mediator NAME; LoginModule registers and removes the mediator by this
    /// value.
    /// </summary>
    public static new string NAME = "AccountLoginMediator";

    private LoginScene _scene;
    private LoginView _UI;

    /// <summary>
    /// data is not read. Either check throws UnityException before any field is set, so a missing
    /// or wrong scene stops the mediator from being built at all.
    /// </summary>
    public LoginMediator(System.Object data)
            : base(NAME)
    {
        if (Scene.Instance == null)
        {
            throw new UnityException("App Error: Not exist Scene's instance.");
        }
        if (!(Scene.Instance is LoginScene))
        {
            throw new UnityException("App Error: Scene instance is not a AccountLoginScene.");
        }
        _scene = Scene.Instance as LoginScene;


        GameObject go = _scene.birthPos.gameObject;
        // Unity's GetComponent gives null when the birth position object has no LoginView, so _UI
        // can be null here.
        _UI = go.GetComponent<LoginView>();
    }

    public override IList<string> ListNotificationInterests()
    {
        return new List<string>();
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {          
            default:
                break;
        }
    }

    public override void OnRegister()
    {

    }

    public override void OnRemove()
    {
    }
}

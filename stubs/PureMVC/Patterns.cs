// Stand-in for PureMVC (C# standard port; outside code, not available here): only the members the game calls.
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;

namespace PureMVC.Patterns
{
    public class Notification : INotification
    {
        public Notification(string name, object body = null, string type = null)
        {
            Name = name;
            Body = body;
            Type = type;
        }

        public string Name { get; private set; }
        public object Body { get; set; }
        public string Type { get; set; }
    }

    /// <summary>
    /// Base of proxies, mediators and commands: reaches the one facade.
    /// </summary>
    public class Notifier
    {
        // Typed Facade, so that in a subclass Facade.Instance still names the static member.
        protected Facade Facade
        {
            get { return Facade.Instance; }
        }
    }

    public class Proxy : Notifier, IProxy
    {
        public static string NAME = "Proxy";

        public Proxy(string proxyName = null, object data = null)
        {
            ProxyName = proxyName ?? NAME;
            Data = data;
        }

        public string ProxyName { get; protected set; }
        public object Data { get; set; }
        public virtual void OnRegister() { }
        public virtual void OnRemove() { }
    }

    public class Mediator : Notifier, IMediator
    {
        public static string NAME = "Mediator";

        public Mediator(string mediatorName = null, object viewComponent = null)
        {
            MediatorName = mediatorName ?? NAME;
            ViewComponent = viewComponent;
        }

        public string MediatorName { get; protected set; }
        public object ViewComponent { get; set; }
        public virtual IList<string> ListNotificationInterests() { return new List<string>(); }
        public virtual void HandleNotification(INotification notification) { }
        public virtual void OnRegister() { }
        public virtual void OnRemove() { }
    }

    public class SimpleCommand : Notifier, ICommand
    {
        public virtual void Execute(INotification notification) { }
    }

    /// <summary>
    /// One facade holding the model (proxies), the view (mediators and their interests) and the
    /// controller (command types). A notification reaches, in registration order, every mediator
    /// that lists its name and a fresh instance of the command registered under it.
    /// </summary>
    public class Facade : IFacade
    {
        private static Facade instance;
        public static Facade Instance
        {
            get { return instance ?? (instance = new Facade()); }
        }

        private readonly Dictionary<string, IProxy> proxies = new Dictionary<string, IProxy>();
        private readonly Dictionary<string, IMediator> mediators = new Dictionary<string, IMediator>();
        private readonly Dictionary<string, Type> commands = new Dictionary<string, Type>();
        // Per notification name: the mediators and command names observing it, in registration order.
        private readonly Dictionary<string, List<object>> observers = new Dictionary<string, List<object>>();

        protected Facade() { }

        private void Observe(string name, object observer)
        {
            List<object> list;
            if (!observers.TryGetValue(name, out list)) observers[name] = list = new List<object>();
            list.Add(observer);
        }

        private void Unobserve(string name, object observer)
        {
            List<object> list;
            if (observers.TryGetValue(name, out list)) list.Remove(observer);
        }

        public void RegisterProxy(IProxy proxy)
        {
            proxies[proxy.ProxyName] = proxy;
            proxy.OnRegister();
        }

        public IProxy RetrieveProxy(string proxyName)
        {
            IProxy proxy;
            return proxyName != null && proxies.TryGetValue(proxyName, out proxy) ? proxy : null;
        }

        public IProxy RemoveProxy(string proxyName)
        {
            IProxy proxy = RetrieveProxy(proxyName);
            if (proxy != null)
            {
                proxies.Remove(proxyName);
                proxy.OnRemove();
            }
            return proxy;
        }

        public void RegisterMediator(IMediator mediator)
        {
            if (mediators.ContainsKey(mediator.MediatorName)) return;
            mediators[mediator.MediatorName] = mediator;
            IList<string> interests = mediator.ListNotificationInterests();
            if (interests != null)
                foreach (string name in interests) Observe(name, mediator);
            mediator.OnRegister();
        }

        public IMediator RemoveMediator(string mediatorName)
        {
            IMediator mediator;
            if (mediatorName == null || !mediators.TryGetValue(mediatorName, out mediator)) return null;
            foreach (List<object> list in observers.Values) list.Remove(mediator);
            mediators.Remove(mediatorName);
            mediator.OnRemove();
            return mediator;
        }

        public void RegisterCommand(string notificationName, Type commandType)
        {
            if (!commands.ContainsKey(notificationName)) Observe(notificationName, notificationName);
            commands[notificationName] = commandType;
        }

        public void RemoveCommand(string notificationName)
        {
            if (notificationName != null && commands.Remove(notificationName)) Unobserve(notificationName, notificationName);
        }

        public void SendNotification(string notificationName, object body = null, string type = null)
        {
            List<object> list;
            if (notificationName == null || !observers.TryGetValue(notificationName, out list)) return;
            INotification note = new Notification(notificationName, body, type);
            // A snapshot, so observers added or removed while handling do not disturb this round.
            foreach (object observer in list.ToArray())
            {
                IMediator mediator = observer as IMediator;
                Type commandType;
                if (mediator != null)
                {
                    // A mediator removed earlier in this round is skipped here; PureMVC's view
                    // notifies every observer in its copied list, removed or not.
                    if (mediators.ContainsValue(mediator)) mediator.HandleNotification(note);
                }
                else if (commands.TryGetValue(notificationName, out commandType))
                {
                    ((ICommand)Activator.CreateInstance(commandType)).Execute(note);
                }
            }
        }
    }
}

using System;
using System.Collections.Generic;
using System.Reflection;
using ZALMERIOEngine.Net.Protocol;
using ZALMERIOEngine.Net.Sockets;

namespace ZALMERIOEngine.Managers
{
    /// <summary>
    /// Socket commands by code: finds the [Cmd] classes, sends messages through them and hands
    /// received packets (on the main thread, from SocketManager) to them and on to the listeners.
    /// </summary>
    public class ProtocolManager
    {
        public delegate void Handler(params object[] args);

        private static ProtocolManager _instance = new ProtocolManager();
        public static ProtocolManager instance
        {
            get { return _instance; }
        }

        private readonly Dictionary<int, Command> commands = new Dictionary<int, Command>();
        private readonly Dictionary<int, Handler> listeners = new Dictionary<int, Handler>();

        /// <summary>
        /// Makes one instance of every Command subclass with a [Cmd] in the assembly, public or not.
        /// Listeners added before this stay.
        /// </summary>
        public void Init(Assembly assembly)
        {
            foreach (Type type in assembly.GetTypes())
            {
                CmdAttribute cmd = (CmdAttribute)Attribute.GetCustomAttribute(type, typeof(CmdAttribute), false);
                if (cmd != null && !type.IsAbstract && typeof(Command).IsAssignableFrom(type))
                    commands[cmd.code] = (Command)Activator.CreateInstance(type, true);
            }
        }

        public void AddProtocolListent(int code, Handler handler)
        {
            Handler current;
            listeners.TryGetValue(code, out current);
            listeners[code] = current + handler;
        }

        public void RemoveProtocolListent(int code, Handler handler)
        {
            Handler current;
            if (listeners.TryGetValue(code, out current))
                listeners[code] = current - handler;
        }

        /// <summary>
        /// Writes the body (null: empty) and sends it through the code's command, so a
        /// CommandTimeover can wrap the send. A code without a [Cmd] class is sent as it is.
        /// </summary>
        public void SendMessage(int code, object body)
        {
            Command cmd;
            if (!commands.TryGetValue(code, out cmd))
                commands[code] = cmd = new Command(code);
            cmd.SendPackage(PackageConverter.ObjectToPackage(code, body));
        }

        internal void Receive(PackageIn pkg)
        {
            Command cmd;
            if (commands.TryGetValue(pkg.code, out cmd))
                cmd.ReadPackage(pkg);
            else
                ZALMERIOEngine.Log.Logger.Log("ProtocolManager: no [Cmd] class for received code " + pkg.code + ", packet dropped");
        }

        internal void Notify(int code, object[] args)
        {
            Handler handler;
            if (listeners.TryGetValue(code, out handler) && handler != null)
                handler(args);
        }
    }
}

using System;
using ZALMERIOEngine.Managers;
using ZALMERIOEngine.Net.Sockets;

namespace ZALMERIOEngine.Net.Protocol
{
    /// <summary>
    /// Binds a Command class to its code and to the class its reply body is read into.
    /// autoRedoQuest: a failed or timed-out request offers a retry (read by CommandTimeover).
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public class CmdAttribute : Attribute
    {
        public readonly int code;
        public readonly Type bodyType;
        public readonly bool autoRedoQuest;
        public readonly string desc;

        public CmdAttribute(int code, Type bodyType, bool autoRedoQuest, string desc)
        {
            this.code = code;
            this.bodyType = bodyType;
            this.autoRedoQuest = autoRedoQuest;
            this.desc = desc;
        }
    }

    /// <summary>
    /// One socket command. ProtocolManager makes one instance per [Cmd] class; the constructor
    /// reads the class's own [Cmd], so a subclass sees the fields set in its own constructor.
    /// </summary>
    public class Command
    {
        protected int _code;
        protected Type _resultType;
        protected bool _isAutoRedoQuest;

        public Command()
        {
            CmdAttribute cmd = (CmdAttribute)Attribute.GetCustomAttribute(GetType(), typeof(CmdAttribute), false);
            if (cmd != null)
            {
                _code = cmd.code;
                _resultType = cmd.bodyType;
                _isAutoRedoQuest = cmd.autoRedoQuest;
            }
        }

        /// <summary>
        /// A send-only command for a code that has no [Cmd] class.
        /// </summary>
        internal Command(int code)
        {
            _code = code;
        }

        public virtual void SendPackage(PackageOut pkg)
        {
            SocketManager.instance.Send(pkg);
        }

        /// <summary>
        /// Listeners get (int errCode, decoded body or null).
        /// </summary>
        public virtual void ReadPackage(PackageIn pkg)
        {
            object msg = _resultType != null && pkg.HasBody() ? PackageConverter.PackageToObject(pkg, _resultType) : null;
            Notify(new object[] { pkg.errCode, msg });
        }

        protected void Notify(object[] args)
        {
            ProtocolManager.instance.Notify(_code, args);
        }
    }
}

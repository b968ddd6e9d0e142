using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading.Tasks;
using ZALMERIOEngine.Net.Sockets;

namespace ZALMERIOEngine.Managers
{
    /// <summary>
    /// The game socket. Connecting and reading run off the main thread; what they find is queued
    /// and handled on the main thread, one frame later at the earliest, by a DontDestroyOnLoad pump:
    /// received packets go to ProtocolManager, and the events "socket_onConnect" and
    /// "socket_abnormalCrash" (a drop, or a failed connect) go out through EventManager.
    /// </summary>
    public class SocketManager
    {
        private static SocketManager _instance = new SocketManager();
        public static SocketManager instance
        {
            get { return _instance; }
        }

        /// <summary>Work queued by the socket threads, tagged with the link it came from.</summary>
        private readonly Queue<KeyValuePair<int, Action>> queue = new Queue<KeyValuePair<int, Action>>();
        /// <summary>Raised by Close, so whatever an older link queued (its crash included) is dropped.</summary>
        private int linkId;
        private TcpClient client;
        private string lastIp;
        private int lastPort;
        private SocketPump pump;
        /// <summary>Codes sent and not yet answered on this link (-1: the connect), with the real time each began.</summary>
        private readonly List<KeyValuePair<int, DateTime>> awaiting = new List<KeyValuePair<int, DateTime>>();
        /// <summary>Set when something awaited got no answer in 2 s real time; cleared by the next packet received.</summary>
        private bool silent;

        /// <summary>
        /// True while a connect is in flight or a sent packet awaits its reply (a reply carries the
        /// code it answers). After one goes unanswered for 2 s real time, sends are not awaited
        /// until the server answers again.
        /// </summary>
        public bool busy
        {
            get
            {
                lock (awaiting)
                {
                    silent |= awaiting.RemoveAll(a => (DateTime.UtcNow - a.Value).TotalSeconds > 2) > 0;
                    return awaiting.Count > 0;
                }
            }
        }

        public void Init()
        {
            if (pump == null)
            {
                UnityEngine.GameObject go = new UnityEngine.GameObject("SocketManager");
                UnityEngine.Object.DontDestroyOnLoad(go);
                pump = go.AddComponent<SocketPump>();
            }
        }

        public void Connect(string ip, int port)
        {
            Init();
            Close();
            lastIp = ip;
            lastPort = port;
            int id = linkId;
            TcpClient c = client = new TcpClient { NoDelay = true };
            Await(id, -1, true);
            Task.Run(() => c.Connect(ip, port)).ContinueWith(t =>
            {
                if (t.IsFaulted)
                {
                    Post(id, () => { ZALMERIOEngine.Log.Logger.Log("SocketManager: connect to " + ip + ":" + port + " failed"); Crash(); });
                    Await(id, -1, false);
                    return;
                }
                Post(id, () =>
                {
                    ZALMERIOEngine.Log.Logger.Log("SocketManager: connected to " + ip + ":" + port);
                    EventManager.instance.DispatchEvent(EventManager.instance, "socket_onConnect");
                });
                Await(id, -1, false);
                ReadLoop(id, c);
            }, TaskContinuationOptions.LongRunning);
        }

        /// <summary>Connects again to the last address.</summary>
        public void Reconnect()
        {
            Connect(lastIp, lastPort);
        }

        /// <summary>Closes the link without raising "socket_abnormalCrash".</summary>
        public void Close()
        {
            lock (awaiting)
            {
                linkId++;
                awaiting.Clear();
                silent = false;
            }
            if (client != null)
            {
                client.Close();
                client = null;
            }
        }

        /// <summary>Writes a packet; without a link it is dropped (the caller's timeout handles that).</summary>
        public void Send(PackageOut pkg)
        {
            TcpClient c = client;
            if (c == null || !c.Connected)
            {
                ZALMERIOEngine.Log.Logger.Log("SocketManager: not connected, command " + pkg.code + " not sent");
                return;
            }
            try
            {
                Await(linkId, pkg.code, true);
                c.GetStream().Write(pkg.ToBytes());
            }
            catch (Exception)
            {
                Post(linkId, Crash);
            }
        }

        private void ReadLoop(int id, TcpClient c)
        {
            try
            {
                NetworkStream stream = c.GetStream();
                byte[] head = new byte[4];
                while (true)
                {
                    stream.ReadExactly(head, 0, 4);
                    int length = BinaryPrimitives.ReadInt32BigEndian(head);
                    if (length < 8 || length > (1 << 24))
                        throw new IOException("bad frame length " + length);
                    byte[] frame = new byte[length];
                    stream.ReadExactly(frame, 0, length);
                    byte[] body = new byte[length - 8];
                    Buffer.BlockCopy(frame, 8, body, 0, body.Length);
                    PackageIn pkg = new PackageIn(BinaryPrimitives.ReadInt32BigEndian(frame), BinaryPrimitives.ReadInt32BigEndian(new ReadOnlySpan<byte>(frame, 4, 4)), body);
                    Post(id, () => ProtocolManager.instance.Receive(pkg));
                    Await(id, pkg.code, false);
                }
            }
            catch (Exception)
            {
                Post(id, Crash);
                Await(id, 0, false);
            }
        }

        private void Crash()
        {
            ZALMERIOEngine.Log.Logger.Log("SocketManager: link lost");
            Close();
            EventManager.instance.DispatchEvent(EventManager.instance, "socket_abnormalCrash");
        }

        /// <summary>
        /// For the link id only: adds code to what is awaited, or takes the first entry of code off
        /// (code 0: every entry; the link is gone).
        /// </summary>
        private void Await(int id, int code, bool add)
        {
            lock (awaiting)
            {
                if (id != linkId)
                    return;
                if (add)
                {
                    if (!silent || code < 0)
                        awaiting.Add(new KeyValuePair<int, DateTime>(code, DateTime.UtcNow));
                    return;
                }
                if (code >= 0)
                    silent = false;
                if (code == 0)
                {
                    awaiting.Clear();
                    return;
                }
                int i = awaiting.FindIndex(a => a.Key == code);
                if (i >= 0)
                    awaiting.RemoveAt(i);
            }
        }

        private void Post(int id, Action work)
        {
            lock (queue)
                queue.Enqueue(new KeyValuePair<int, Action>(id, work));
        }

        /// <summary>Runs the queued work on the main thread; work of a closed link is skipped.</summary>
        internal void Pump()
        {
            while (true)
            {
                KeyValuePair<int, Action> item;
                lock (queue)
                {
                    if (queue.Count == 0)
                        return;
                    item = queue.Dequeue();
                }
                if (item.Key == linkId)
                    item.Value();
            }
        }
    }

    /// <summary>Calls SocketManager.Pump every frame.</summary>
    internal class SocketPump : UnityEngine.MonoBehaviour
    {
        void Update()
        {
            SocketManager.instance.Pump();
        }
    }
}

// Stand-in for the game's server (outside service, not available here): the socket side, TCP on 127.0.0.1.
// Wire format (as in src/ZALMERIOEngine/Net/PackageConverter.cs, big-endian): int32 length of what follows,
// int32 code, int32 errCode, body = public fields in declaration order (int int32, string int32 byte count
// (-1 = null) + UTF-8, ...). Answers 9999 (hello) and 10006 (heartbeat), pushes 9998 (server time) every
// 10 s. Typing "drop" on the server's console (or calling Drop) cuts every open link.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace GameServer
{
    public static class SocketServer
    {
        static readonly List<NetworkStream> links = new List<NetworkStream>();

        public static void Start(int port)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("[socket] listening on 127.0.0.1:" + port);
            Run(() => { while (true) { TcpClient c = listener.AcceptTcpClient(); Run(() => Serve(c)); } });
            Run(() => { while (true) { Thread.Sleep(10000); foreach (NetworkStream s in Links()) Send(s, 9998, Str("server time " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"))); } });
            Run(() => { string line; while ((line = Console.ReadLine()) != null) if (line.Trim() == "drop") Drop(); });
        }

        /// <summary>Closes every open link, as a network failure would.</summary>
        public static void Drop()
        {
            foreach (NetworkStream s in Links()) s.Close();
            Console.WriteLine("[socket] dropped all links");
        }

        static void Serve(TcpClient c)
        {
            NetworkStream s = c.GetStream();
            lock (links) links.Add(s);
            Console.WriteLine("[socket] link from " + c.Client.RemoteEndPoint);
            try
            {
                byte[] head = new byte[4];
                while (true)
                {
                    s.ReadExactly(head, 0, 4);
                    byte[] frame = new byte[BinaryPrimitives.ReadInt32BigEndian(head)];
                    s.ReadExactly(frame, 0, frame.Length);
                    int code = BinaryPrimitives.ReadInt32BigEndian(frame);
                    byte[] body = frame[8..];
                    switch (code)
                    {
                        case 9999: // hello: TestReq{string my_name} in, TestReq out
                            Console.WriteLine("[socket] 9999 hello: " + ReadStr(body));
                            Send(s, 9999, Str("hello from the stand-in server, you said: " + ReadStr(body)));
                            break;
                        case 10006: // heartbeat: the client sends a TestReq, the reply is HeartBeatResp{int timestamp}
                            Send(s, 10006, Int((int)DateTimeOffset.UtcNow.ToUnixTimeSeconds()));
                            break;
                        case 32001: case 32002: case 32004: case 32005: // dungeon enter / leave / info / chapter award (issue 11)
                        case 13050: // wakan level up (issue 11)
                        default:
                            Console.WriteLine("[socket] code " + code + " (" + body.Length + " body bytes) not answered");
                            break;
                    }
                }
            }
            catch (Exception)
            {
                Console.WriteLine("[socket] link closed");
            }
            lock (links) links.Remove(s);
            c.Close();
        }

        static void Send(NetworkStream s, int code, byte[] body, int errCode = 0)
        {
            byte[] frame = new byte[12 + body.Length];
            BinaryPrimitives.WriteInt32BigEndian(frame.AsSpan(0), 8 + body.Length);
            BinaryPrimitives.WriteInt32BigEndian(frame.AsSpan(4), code);
            BinaryPrimitives.WriteInt32BigEndian(frame.AsSpan(8), errCode);
            body.CopyTo(frame, 12);
            try { lock (s) s.Write(frame); } catch (Exception) { }
        }

        static byte[] Int(int v)
        {
            byte[] b = new byte[4];
            BinaryPrimitives.WriteInt32BigEndian(b, v);
            return b;
        }

        static byte[] Str(string v)
        {
            byte[] text = Encoding.UTF8.GetBytes(v);
            byte[] b = new byte[4 + text.Length];
            BinaryPrimitives.WriteInt32BigEndian(b, text.Length);
            text.CopyTo(b, 4);
            return b;
        }

        static string ReadStr(byte[] body)
        {
            int n = body.Length >= 4 ? BinaryPrimitives.ReadInt32BigEndian(body) : -1;
            return n < 0 ? null : Encoding.UTF8.GetString(body, 4, n);
        }

        static NetworkStream[] Links()
        {
            lock (links) return links.ToArray();
        }

        static void Run(ThreadStart work)
        {
            new Thread(work) { IsBackground = true }.Start();
        }
    }
}

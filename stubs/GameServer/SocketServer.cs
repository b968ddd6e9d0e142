// Stand-in for the game's server (outside service, not available here): the socket side, TCP on 127.0.0.1
// (or the loopback address given with --host).
// Wire format (as in src/ZALMERIOEngine/Net/PackageConverter.cs, big-endian): int32 length of what follows,
// int32 code, int32 errCode, body = public fields in declaration order (int int32, string int32 byte count
// (-1 = null) + UTF-8, ...). Answers 9999 (hello) and 10006 (heartbeat), pushes 9998 (server time) before
// each hello reply and every 10 s. Typing "drop" on the server's console (or calling Drop) cuts every open link.
// Dungeon (32001-32009) and wakan (13050) commands: each link plays its own small state (DungeonPlay below).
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
            TcpListener listener = new TcpListener(IPAddress.Parse(Program.Host), port);
            listener.Start();
            Console.WriteLine("[socket] listening on " + Program.Host + ":" + port);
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
            c.NoDelay = true; // each reply or push goes out at once, not held for the client's acknowledgement
            NetworkStream s = c.GetStream();
            DungeonPlay play = new DungeonPlay();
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
                            Send(s, 9998, Str("server time " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")));
                            Send(s, 9999, Str("hello from the stand-in server, you said: " + ReadStr(body)));
                            break;
                        case 10006: // heartbeat: the client sends a TestReq, the reply is HeartBeatResp{int timestamp}
                            Send(s, 10006, Int((int)DateTimeOffset.UtcNow.ToUnixTimeSeconds()));
                            break;
                        case 32001: case 32002: case 32004: case 32005: // dungeon enter / leave / info / chapter award
                        case 13050: // wakan level up
                            play.Answer(s, code, body);
                            break;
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

        /// <summary>
        /// One link's dungeons and wakan, matching the client's tables (src/Resources/TPL): chapter 0 holds the ladder
        /// (1) and the boss dungeon (2); chapters 1-3 hold dungeons c01-c03, and chapter 1 is cleared. Attempts used
        /// today 1 of 5; chapter award states 1 not claimable, 2 claimable, 3 claimed. Wakan level 1 of 4, a level up
        /// from L costs 100L incense and 500L coins (held: 500 and 1200).
        /// </summary>
        sealed class DungeonPlay
        {
            readonly List<int> ids = new List<int> { 1, 2, 101, 102, 103, 201, 202, 203, 301, 302, 303 };
            readonly HashSet<int> cleared = new HashSet<int> { 101, 102, 103 };
            readonly byte[] awardStates = { 0, 2, 1, 1 };
            int dailyTimes = 1, wakanLevel = 1, coins = 1200, incense = 500;
            const int DailyMax = 5, WakanMax = 4;

            public void Answer(NetworkStream s, int code, byte[] body)
            {
                switch (code)
                {
                    case 32004: // DungeonInfoResp{DungeonDetailInfo{int id, int type, byte daily_count, byte accomplished}[]}, after 32007
                        Console.WriteLine("[socket] 32004 dungeon list");
                        Send(s, 32007, MainLineInfo());
                        Send(s, 32004, W(w => { w(ids.Count, 4); foreach (int id in ids) { w(id, 4); w(id == 1 ? 1003 : id == 2 ? 1001 : 1002, 4); w(0, 1); w(cleared.Contains(id) ? 1 : 0, 1); } }));
                        break;
                    case 32001: // DungeonEnterReq{int dungeon_id, short layer}: the fight runs at once, as 32009 pushes, then 32008
                        int id = BinaryPrimitives.ReadInt32BigEndian(body);
                        if (!ids.Contains(id) || dailyTimes >= DailyMax) { Console.WriteLine("[socket] 32001 enter " + id + " refused"); break; }
                        dailyTimes++;
                        Console.WriteLine("[socket] 32001 enter " + id + ", attempts " + dailyTimes + "/" + DailyMax);
                        Send(s, 32007, MainLineInfo());
                        for (int killed = 0; killed <= 5; killed++) // MonProgreeInfo{int mon_doc_id, short sum, short progress}[]: 3 + 2 monsters
                        {
                            int k = killed;
                            Send(s, 32009, W(w => { w(2, 4); w(id * 10 + 1, 4); w(3, 2); w(Math.Min(k, 3), 2); w(id * 10 + 2, 4); w(2, 2); w(Math.Max(k - 3, 0), 2); }));
                        }
                        cleared.Add(id);
                        if (id % 100 == 3 && awardStates[id / 100] == 1) awardStates[id / 100] = 2;
                        Send(s, 32008, W(w => w(id, 4)));
                        Send(s, 32007, MainLineInfo());
                        break;
                    case 32002:
                        Console.WriteLine("[socket] 32002 leave");
                        break;
                    case 32005: // DungeonMainLineAwardReq{short chapter} -> 32007 with the new state, then {byte result} 0 ok, 1 fail
                        int chapter = BinaryPrimitives.ReadInt16BigEndian(body);
                        bool ok = chapter > 0 && chapter < awardStates.Length && awardStates[chapter] == 2;
                        if (ok) awardStates[chapter] = 3;
                        Console.WriteLine("[socket] 32005 chapter " + chapter + " award: " + (ok ? "claimed" : "refused"));
                        Send(s, 32007, MainLineInfo());
                        Send(s, 32005, new[] { (byte)(ok ? 0 : 1) });
                        break;
                    case 13050: // PlayerUpWakanResp{byte result}: 0 ok, 2 max level, 3 coins short, 4 incense short
                        byte result = (byte)(wakanLevel >= WakanMax ? 2 : coins < 500 * wakanLevel ? 3 : incense < 100 * wakanLevel ? 4 : 0);
                        if (result == 0) { coins -= 500 * wakanLevel; incense -= 100 * wakanLevel; wakanLevel++; }
                        Console.WriteLine("[socket] 13050 wakan up: result " + result + ", level " + wakanLevel + ", coins " + coins + ", incense " + incense);
                        Send(s, 13050, new[] { result });
                        break;
                }
            }

            /// <summary>DungeonMainLineInfoResp{byte daily_times, byte daily_max_times, MainLineAwardInfo{byte chapter, byte state}[]}.</summary>
            byte[] MainLineInfo()
            {
                return W(w => { w(dailyTimes, 1); w(DailyMax, 1); w(awardStates.Length - 1, 4); for (int c = 1; c < awardStates.Length; c++) { w(c, 1); w(awardStates[c], 1); } });
            }

            /// <summary>A body written by the given steps, each a big-endian value of 1, 2 or 4 bytes.</summary>
            static byte[] W(Action<Action<int, int>> steps)
            {
                MemoryStream ms = new MemoryStream();
                steps((v, n) => { for (int i = n - 1; i >= 0; i--) ms.WriteByte((byte)(v >> (8 * i))); });
                return ms.ToArray();
            }
        }
    }
}

// Stand-in for the game's server (outside service, not available here): HTTP on 127.0.0.1 under /starbaby-superer, plus the socket side.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public static class Program
    {
        const string Root = "/starbaby-superer";
        // A 1x1 blank PNG, served for every picture the catalogue names.
        static readonly byte[] BlankPng = Convert.FromBase64String(
            "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR4nGP4//8/AwAI/AL+p5qgoAAAAABJRU5ErkJggg==");

        static RSA rsa;
        static GameData game;
        /// <summary>The loopback address served (--host), so several servers can run on one machine.</summary>
        public static string Host = "127.0.0.1";

        public static int Main(string[] args)
        {
            int port = 8080, socketPort = 10000, shareLimit = 3;
            string version = null, meteor = "50,50,6";
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--host": Host = args[i + 1]; break;
                    case "--port": port = int.Parse(args[i + 1]); break;
                    case "--socket-port": socketPort = int.Parse(args[i + 1]); break;
                    case "--version": version = args[i + 1]; break;
                    case "--share-limit": shareLimit = int.Parse(args[i + 1]); break;
                    case "--meteor": meteor = args[i + 1]; break;
                    default: Console.Error.WriteLine("unknown option " + args[i]); return 2;
                }
            }
            if (version == null)
            {
                // Same as the client's shipped version unless told otherwise, so no update is offered.
                string conf = FindFile("Version.conf");
                version = conf != null ? File.ReadAllText(conf).Trim() : "1.0.0";
            }
            rsa = RSA.Create();
            rsa.ImportFromPem(File.ReadAllText(FindFile("server-key.pem")));
            // Meteor settings as the console sets them: "starFlySpeed,starFrequency,getStarTime", or "none" (never set).
            int[] meteorSettings = meteor == "none" ? null : Array.ConvertAll(meteor.Split(','), int.Parse);
            game = new GameData("http://" + Host + ":" + port + Root, version, shareLimit, meteorSettings);

            SocketServer.Start(socketPort);

            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://" + Host + ":" + port + "/");
            listener.Start();
            Console.WriteLine("[http] listening on " + Host + ":" + port + Root + ", version " + version + ", share limit " + shareLimit + ", meteor " + meteor);
            while (true)
            {
                HttpListenerContext ctx = listener.GetContext();
                try
                {
                    Handle(ctx);
                }
                catch (Exception e)
                {
                    Console.WriteLine("[http] " + ctx.Request.Url.AbsolutePath + " failed: " + e.Message.Replace(Environment.NewLine, " "));
                    try
                    {
                        Send(ctx, 500, "text/plain", Encoding.UTF8.GetBytes(e.Message));
                    }
                    catch (Exception)
                    {
                        // The connection is already gone; the next request is served as usual.
                    }
                }
            }
        }

        static string FindFile(string name)
        {
            foreach (string dir in new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory() })
            {
                string path = Path.Combine(dir, name);
                if (File.Exists(path)) return path;
            }
            return null;
        }

        static void Handle(HttpListenerContext ctx)
        {
            string path = ctx.Request.Url.AbsolutePath;
            if (path.StartsWith(Root + "/img/") && path.EndsWith(".png"))
            {
                Send(ctx, 200, "image/png", BlankPng);
                return;
            }
            string endpoint = path.StartsWith(Root) ? path.Substring(Root.Length) : path;
            if (!game.Knows(endpoint))
            {
                Console.WriteLine("[http] " + ctx.Request.HttpMethod + " " + path + " -> 404");
                Send(ctx, 404, "text/plain", Encoding.UTF8.GetBytes("not found"));
                return;
            }
            Dictionary<string, string> form = ReadForm(ctx.Request);
            form.TryGetValue("d", out string d);
            form.TryGetValue("pk", out string pk);
            string aesKey = null;
            if (!string.IsNullOrEmpty(pk))
            {
                aesKey = Encoding.UTF8.GetString(rsa.Decrypt(Convert.FromBase64String(pk), RSAEncryptionPadding.Pkcs1));
                d = Aes(d ?? "", aesKey, false);
            }
            JObject data = string.IsNullOrWhiteSpace(d) ? new JObject() : JObject.Parse(d);
            data.Remove("callback");
            string reply = game.Dispatch(endpoint, data, aesKey != null);
            string name = endpoint.Substring(endpoint.LastIndexOf('/') + 1);
            Console.WriteLine("[http] " + name + (aesKey != null ? " (encrypted) " : " ") + data.ToString(Newtonsoft.Json.Formatting.None) + " -> " + (reply.Length > 400 ? reply.Substring(0, 400) + "..." : reply));
            Send(ctx, 200, "text/plain; charset=utf-8", Encoding.UTF8.GetBytes(aesKey != null ? Aes(reply, aesKey, true) : reply));
        }

        /// <summary>AES-128-ECB, PKCS7, key = the key string's UTF-8 bytes, cipher text in base64.</summary>
        static string Aes(string text, string key, bool encrypt)
        {
            using (System.Security.Cryptography.Aes aes = System.Security.Cryptography.Aes.Create())
            {
                aes.Key = Encoding.UTF8.GetBytes(key);
                if (encrypt) return Convert.ToBase64String(aes.EncryptEcb(Encoding.UTF8.GetBytes(text), PaddingMode.PKCS7));
                return Encoding.UTF8.GetString(aes.DecryptEcb(Convert.FromBase64String(text), PaddingMode.PKCS7));
            }
        }

        static Dictionary<string, string> ReadForm(HttpListenerRequest req)
        {
            Dictionary<string, string> form = new Dictionary<string, string>();
            string body;
            using (StreamReader reader = new StreamReader(req.InputStream, Encoding.UTF8)) body = reader.ReadToEnd();
            foreach (string pair in body.Split('&', StringSplitOptions.RemoveEmptyEntries))
            {
                int eq = pair.IndexOf('=');
                if (eq > 0) form[WebUtility.UrlDecode(pair.Substring(0, eq))] = WebUtility.UrlDecode(pair.Substring(eq + 1));
            }
            return form;
        }

        static void Send(HttpListenerContext ctx, int status, string type, byte[] body)
        {
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = type;
            ctx.Response.ContentLength64 = body.Length;
            ctx.Response.OutputStream.Write(body, 0, body.Length);
            ctx.Response.Close();
        }
    }
}

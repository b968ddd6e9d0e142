// The HTTP request path (NetRequest -> NetRequestTimeOutManager -> WWW POST -> stand-in server): the start-up
// chain, encryption, the waiting overlay, failure and timeout tips with their retry, and the server's state rules.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

[Collection("server")]
public class RequestTests
{
    readonly Server server;

    public RequestTests(Server server)
    {
        this.server = server;
    }

    static int AppId(string output)
    {
        Match m = Regex.Match(output, @"device id------->(\d+)");
        Assert.True(m.Success, output);
        return int.Parse(m.Groups[1].Value);
    }

    /// <summary>The server's lines for one endpoint and one player, in order.</summary>
    string[] Lines(string endpoint, string key, int appId)
    {
        return server.Output.Split('\n').Where(l => l.StartsWith("[http] " + endpoint + " ") && l.Contains("\"" + key + "\":" + appId + ",")).ToArray();
    }

    [Fact]
    public void StartUpSendsDeviceIdThenCardsAndEncryptedConfig()
    {
        string output = Harness.Play("wait 12; show");
        int appId = AppId(output);
        Assert.Single(Lines("getRecentCardsList", "appId", appId));
        Assert.Contains("[http] getConfigInfo (encrypted) {}", server.Output);
        // The config went out as cipher text and its reply was decrypted and parsed; the timer stopped after the
        // rates were stored, so no timeout tip follows.
        Assert.Matches(@"The jsonData is : ->\{\}isEncryData=True, After aes encryption,the result is : ->[A-Za-z0-9+/=]+\r?\n", output);
        Assert.Contains("GET_meteorExpressionParams request ok : {\"code\":\"0\",\"msg\":\"ok\",\"head\":{\"code\":\"0\",\"msg\":\"ok\"},\"data\":{\"starFlySpeed\":50", output);
        Assert.DoesNotContain("网络请求处理超时", output);
        Assert.DoesNotContain("PopPanel_NetTip_Exce", output);
    }

    [Fact]
    public void EncryptedRequestUnderAnotherPublicKeyIsRefused()
    {
        // Without the server's key GameConfig uses the game's own; the server cannot unwrap it.
        string output = Harness.Play("wait 1; show", "--module MainSceneModule --key /nonexistent");
        int appId = AppId(output);
        Assert.Single(Lines("getRecentCardsList", "appId", appId));
        Assert.Contains("[http] /starbaby-superer/controlConfig/app/getConfigInfo failed", server.Output);
        Assert.Contains("LB_tipInfo [UILabel] text=\"Info:500 Internal Server Error\"", output);
    }

    [Fact]
    public void ServerDownShowsOverlayThenTipAndRetrySendsOnceBack()
    {
        var output = new StringBuilder();
        var info = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "Player.dll") + "\" --module MainSceneModule --server 127.0.0.105 --data \"" + Harness.NewDataFolder() + "\"")
        {
            RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false, WorkingDirectory = Harness.Root,
        };
        using (Process player = new Process { StartInfo = info })
        {
            player.OutputDataReceived += (s, e) => { if (e.Data != null) lock (output) output.AppendLine(e.Data); };
            player.ErrorDataReceived += (s, e) => { if (e.Data != null) lock (output) output.AppendLine(e.Data); };
            player.Start();
            player.BeginOutputReadLine();
            player.BeginErrorReadLine();
            // One frame a command: the overlay stands while getDeviceId is out, then the tip takes its place.
            for (int i = 0; i < 6; i++) player.StandardInput.WriteLine("show");
            string seen = WaitFor(output, "LB_tipNetExceType [UILabel] text=\"网络连接异常,请稍后再试!\"");
            int overlay = seen.IndexOf("Panel_NetWaiting [NetWaitingUI");
            Assert.True(overlay >= 0 && overlay < seen.IndexOf("PopPanel_NetTip_Exce"), seen);
            Assert.Contains("Get_doDeviceId Fail->Connection refused", seen);
            using (var back = new Server("--host 127.0.0.105 --socket-port 10105"))
            {
                player.StandardInput.WriteLine("click PopPanel_NetTip_Exce/UB_sure");
                player.StandardInput.WriteLine("wait 1");
                player.StandardInput.WriteLine("quit");
                Assert.True(player.WaitForExit(60000));
                Assert.Contains("[http] getDeviceId ", back.Output);
                Assert.Contains("[http] getRecentCardsList ", back.Output);
                Assert.Contains("[http] getConfigInfo (encrypted) {}", back.Output);
            }
        }
    }

    static string WaitFor(StringBuilder output, string text)
    {
        for (int i = 0; i < 1200; i++)
        {
            lock (output) if (output.ToString().Contains(text)) return output.ToString();
            Thread.Sleep(50);
        }
        lock (output) throw new Xunit.Sdk.XunitException("no \"" + text + "\" in:\n" + output);
    }

    [Fact]
    public void ReplyTheClientCannotUseEndsInTimeoutTipWhoseRetrySendsAgain()
    {
        using (var unset = new Server("--host 127.0.0.106 --socket-port 10106 --meteor none"))
        {
            string output = Harness.Play("wait 9; show; wait 2; show; click PopPanel_SureTip/UB_sure; wait 1", "--module MainSceneModule --server 127.0.0.106");
            string[] shows = output.Split("[CMD] show");
            Assert.DoesNotContain("网络请求处理超时", shows[1]);
            Assert.Contains("LB_tipInfo [UILabel] text=\"网络请求处理超时,请重新尝试!\"", shows[2]);
            Assert.Equal(2, Regex.Matches(unset.Output, @"\[http\] getConfigInfo \(encrypted\)").Count);
        }
    }

    [Fact]
    public void CardsPostedComeBackAsNumIdsAndAnOpenedOneIsThenAmongTheOpened()
    {
        // Three cards caught before the last quit, as the game saved them.
        string data = Harness.NewDataFolder();
        Directory.CreateDirectory(Path.Combine(data, "persistent"));
        File.WriteAllText(Path.Combine(data, "persistent", "PlayerPrefs.json"), "{\"pf_gainedCardAmount\":\"i:3\"}");
        string output = Harness.Play("wait 1; call MainSceneView.Respond_btnAwardBox; wait 1; click itemName; wait 1; click btnGetRecently; wait 1", data: data);
        int appId = AppId(output);
        string posted = Assert.Single(Lines("getCustCardsByNum (encrypted)", "appId", appId));
        Assert.Contains("\"num\":3}", posted);
        int[] ids = Regex.Matches(posted.Substring(posted.IndexOf("\"data\":")), @"\d+").Select(m => int.Parse(m.Value)).ToArray();
        Assert.Equal(3, ids.Length);
        string opened = Assert.Single(server.Output.Split('\n').Where(l => l.StartsWith("[http] doOpenCardById (encrypted) {\"id\":" + ids[0] + ",\"appId\":" + appId + ",")));
        Assert.Contains("\"data\":{", opened);
        string[] lists = Lines("getHasOpenedCards", "appId", appId);
        Assert.Equal(2, lists.Length);
        Assert.EndsWith("\"data\":[]}", lists[0].TrimEnd());
        Assert.Contains("\"id\":" + ids[0] + ",", lists[1]);
    }

    [Fact]
    public void AesKeyGoesRsaWrappedToTheServerAndTextAesEcbBase64()
    {
        StarSecurity.CryptionUtils.InitPublicKey(File.ReadAllText(Path.Combine(Harness.Root, "stubs", "GameServer", "server-public.txt")).Trim());
        string key = GameConfig.SpawnEncodeAesKey();
        Assert.Matches("^[A-Za-z0-9]{16}$", key);
        Assert.NotEqual(key, GameConfig.SpawnEncodeAesKey());
        using (RSA rsa = RSA.Create())
        using (Aes aes = Aes.Create())
        {
            rsa.ImportFromPem(File.ReadAllText(Path.Combine(Harness.Root, "stubs", "GameServer", "server-key.pem")));
            Assert.Equal(key, Encoding.UTF8.GetString(rsa.Decrypt(Convert.FromBase64String(GameConfig.EncodeAes(key)), RSAEncryptionPadding.Pkcs1)));
            aes.Key = Encoding.UTF8.GetBytes(key);
            string json = "{\"name\":\"星宝\"}";
            string cipher = StarSecurity.CryptionUtils.Encrypt(json, key);
            Assert.Equal(json, Encoding.UTF8.GetString(aes.DecryptEcb(Convert.FromBase64String(cipher), PaddingMode.PKCS7)));
            Assert.Equal(json, StarSecurity.CryptionUtils.Decrypt(Convert.ToBase64String(aes.EncryptEcb(Encoding.UTF8.GetBytes(json), PaddingMode.PKCS7)), key));
        }
    }
}

// The HTTP request path (NetRequest -> NetRequestTimeOutManager -> WWW POST -> stand-in server): the start-up
// chain, encryption, the waiting overlay, failure and timeout tips with their retry, and the server's state rules.
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// Tests in the xUnit collection named server run one at a time and share one Server instance,
/// which they get through the constructor.
/// </summary>
[Collection("server")]
public class RequestTests
{
    /// <summary>
    /// Other tests send to this same server, so each test picks out its own requests by the appId
    /// read from the game's output.
    /// </summary>
    readonly Server server;

    public RequestTests(Server server)
    {
        this.server = server;
    }

    [Fact]
    public void StartUpSendsDeviceIdThenCardsAndEncryptedConfig()
    {
        // Waiting 12 outlasts the 9 plus 2 after which the hung-server test sees its timeout tip.
        // A request timer left running would therefore have shown its tip by now.
        string output = Harness.Play("wait 12; show");
        int appId = Harness.AppId(output);
        Assert.Single(server.Lines("getRecentCardsList", "appId", appId));
        Assert.Contains("[http] getConfigInfo (encrypted) {}", server.Output);
        // The config went out as cipher text and its reply was decrypted and parsed; the timer stopped after the
        // rates were stored, so no timeout tip follows.
        Assert.Matches(@"The jsonData is : ->\{\}isEncryData=True, After aes encryption,the result is : ->[A-Za-z0-9+/=]+\r?\n", output);
        // Only the start of the reply is matched, up to starFlySpeed, so later fields may change
        // without breaking the test.
        Assert.Contains("GET_meteorExpressionParams request ok : {\"code\":\"0\",\"msg\":\"ok\",\"head\":{\"code\":\"0\",\"msg\":\"ok\"},\"data\":{\"starFlySpeed\":50", output);
        Assert.DoesNotContain("网络请求处理超时", output);
        Assert.DoesNotContain("PopPanel_NetTip_Exce", output);
    }

    [Fact]
    public void EncryptedRequestUnderAnotherPublicKeyIsRefused()
    {
        // Without the server's key GameConfig uses the game's own; the server cannot unwrap it.
        string output = Harness.Play("wait 1; show", "--module MainSceneModule --key /nonexistent");
        int appId = Harness.AppId(output);
        Assert.Single(server.Lines("getRecentCardsList", "appId", appId));
        Assert.Contains("[http] /starbaby-superer/controlConfig/app/getConfigInfo failed", server.Output);
        Assert.Contains("LB_tipInfo [UILabel] text=\"Info:500 Internal Server Error\"", output);
    }

    [Fact]
    public void ServerDownShowsOverlayThenTipAndRetrySendsOnceBack()
    {
        // One game keeps running across the Do calls below. At first nothing listens on the host
        // that the server flag names.
        using (var player = new LivePlayer("--module MainSceneModule --server 127.0.0.105"))
        {
            // One frame a command: the overlay stands while getDeviceId is out, then the tip takes its place.
            string seen = player.Do("show; show; show; show; show; show");
            Assert.Contains("LB_tipNetExceType [UILabel] text=\"网络连接异常,请稍后再试!\"", seen);
            // The overlay must come before the tip panel in the output. A missing tip gives
            // IndexOf -1, and no overlay index of 0 or more is below -1, so that case fails too.
            int overlay = seen.IndexOf("Panel_NetWaiting [NetWaitingUI");
            Assert.True(overlay >= 0 && overlay < seen.IndexOf("PopPanel_NetTip_Exce"), seen);
            Assert.Contains("Get_doDeviceId Fail->Connection refused", seen);
            using (var back = new Server("--host 127.0.0.105 --socket-port 10105"))
            {
                player.Do("click PopPanel_NetTip_Exce/UB_sure; wait 1");
                Assert.True(player.Quit());
                // One click on the tip's button replays the whole start-up chain: device id, cards
                // list, then config.
                Assert.Contains("[http] getDeviceId ", back.Output);
                Assert.Contains("[http] getRecentCardsList ", back.Output);
                Assert.Contains("[http] getConfigInfo (encrypted) {}", back.Output);
            }
        }
    }

    [Fact]
    public void ConfigWithoutDataEndsInServerTipWhoseRetrySendsAgain()
    {
        using (var unset = new Server("--host 127.0.0.106 --socket-port 10106 --meteor none"))
        {
            string output = Harness.Play("wait 1; show; click PopPanel_NetTip_Exce/UB_sure; wait 1", "--module MainSceneModule --server 127.0.0.106");
            // Screen 1 is what the first show printed. Its tip carries the server-error text, not
            // the connection-error text of the down-server test.
            Assert.Contains("LB_tipNetExceType [UILabel] text=\"服务器服务异常,请稍后再试!\"", Harness.Screen(output, 1));
            Assert.DoesNotContain("[ERROR]", output);
            Assert.Equal(2, Regex.Matches(unset.Output, @"\[http\] getConfigInfo \(encrypted\)").Count);
        }
    }

    [Fact]
    public void UnansweredRequestEndsInTimeoutTipWhoseRetrySendsAgain()
    {
        using (var hung = new Server("--host 127.0.0.107 --socket-port 10107"))
        {
            // With the server process stopped, requests go unanswered rather than refused. That is
            // what brings up the timeout tip and not the connection tip.
            hung.Signal("STOP");
            // Real time makes the waits count against the request timer. There is no tip after 9
            // and a tip by 11, so the timeout falls in between.
            using var player = new LivePlayer("--module MainSceneModule --server 127.0.0.107 --time real");
            Assert.DoesNotContain("网络请求处理超时", Harness.Screen(player.Do("wait 9; show"), 1));
            Assert.Contains("LB_tipInfo [UILabel] text=\"网络请求处理超时,请重新尝试!\"", Harness.Screen(player.Do("wait 2; show"), 2));
            hung.Signal("CONT");
            // The timeout tip is its own panel, PopPanel_SureTip, not the one used for connection
            // and server errors.
            player.Do("click PopPanel_SureTip/UB_sure; wait 1");
            Assert.True(player.Quit());
            Assert.Equal(2, Regex.Matches(hung.Output, @"\[http\] getDeviceId ").Count);
        }
    }

    [Fact]
    public void CardsPostedComeBackAsNumIdsAndAnOpenedOneIsThenAmongTheOpened()
    {
        // Three cards caught before the last quit, as the game saved them.
        string data = Harness.Caught(3);
        string output = Harness.Play("wait 1; call MainSceneView.Respond_btnAwardBox; wait 1; click itemName; wait 1; click btnGetRecently; wait 1", data: data);
        int appId = Harness.AppId(output);
        string posted = Assert.Single(server.Lines("getCustCardsByNum (encrypted)", "appId", appId));
        Assert.Contains("\"num\":3}", posted);
        // Every number after the data key is read as an id, so the data part must hold only the
        // three ids. One stray number would make the count 4.
        int[] ids = Regex.Matches(posted.Substring(posted.IndexOf("\"data\":")), @"\d+").Select(m => int.Parse(m.Value)).ToArray();
        Assert.Equal(3, ids.Length);
        // The opened card is the first id posted, requested with this run's appId; Single fails on
        // none or on several.
        string opened = Assert.Single(server.Output.Split('\n').Where(l => l.StartsWith("[http] doOpenCardById (encrypted) {\"id\":" + ids[0] + ",\"appId\":" + appId + ",")));
        Assert.Contains("\"data\":{", opened);
        string[] lists = server.Lines("getHasOpenedCards", "appId", appId);
        Assert.Equal(2, lists.Length);
        Assert.EndsWith("\"data\":[]}", lists[0].TrimEnd());
        // The comma after the id stops, say, id 12 from matching inside 123.
        Assert.Contains("\"id\":" + ids[0] + ",", lists[1]);
    }

    [Fact]
    public void AesKeyGoesRsaWrappedToTheServerAndTextAesEcbBase64()
    {
        StarSecurity.CryptionUtils.InitPublicKey(File.ReadAllText(Path.Combine(Harness.Root, "stubs", "GameServer", "server-public.txt")).Trim());
        string key = GameConfig.SpawnEncodeAesKey();
        // Sixteen letters or digits are 16 UTF-8 bytes, which is the AES-128 key used below.
        Assert.Matches("^[A-Za-z0-9]{16}$", key);
        Assert.NotEqual(key, GameConfig.SpawnEncodeAesKey());
        using (RSA rsa = RSA.Create())
        using (Aes aes = Aes.Create())
        {
            rsa.ImportFromPem(File.ReadAllText(Path.Combine(Harness.Root, "stubs", "GameServer", "server-key.pem")));
            // EncodeAes gives base64 RSA cipher text with PKCS#1 v1.5 padding. The server's
            // private key must turn it back into the same 16 characters.
            Assert.Equal(key, Encoding.UTF8.GetString(rsa.Decrypt(Convert.FromBase64String(GameConfig.EncodeAes(key)), RSAEncryptionPadding.Pkcs1)));
            aes.Key = Encoding.UTF8.GetBytes(key);
            string json = "{\"name\":\"星宝\"}";
            string cipher = StarSecurity.CryptionUtils.Encrypt(json, key);
            // Encrypt must equal plain AES in ECB mode with PKCS7 padding, then base64. The next
            // line checks Decrypt the other way round.
            Assert.Equal(json, Encoding.UTF8.GetString(aes.DecryptEcb(Convert.FromBase64String(cipher), PaddingMode.PKCS7)));
            Assert.Equal(json, StarSecurity.CryptionUtils.Decrypt(Convert.ToBase64String(aes.EncryptEcb(Encoding.UTF8.GetBytes(json), PaddingMode.PKCS7)), key));
        }
    }
}

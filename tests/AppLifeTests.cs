// The app's life: Engine's back key and quit dialog, background and foreground with the logout and
// login records, quitting, the update prompt from getDeviceId, and the heartbeat watchdog.
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

[Collection("server")]
public class AppLifeTests
{
    readonly Server server;

    public AppLifeTests(Server server)
    {
        this.server = server;
    }

    /// <summary>The shared server's lines for one endpoint and one player, in order.</summary>
    string[] Lines(string endpoint, int appId)
    {
        return server.Lines(endpoint, "loginCustomerId", appId);
    }

    static string After(string output, string command)
    {
        return output.Substring(output.IndexOf("[CMD] " + command + "\n"));
    }

    [Fact]
    public void BackKeyAsksThenConfirmingSendsTheLogoutRecordAndQuits()
    {
        string output = Harness.Play("wait 3; tap imgNoBgFlare; wait 1; key escape; wait 1; show; click PopPanel_QuitGame/UB_sure; wait 2; show");
        int appId = Harness.AppId(output);
        Assert.Contains("PopPanel_QuitGame [TipBoard_quitGame", output);
        Assert.Contains("{\"loginCustomerId\":" + appId + ",\"clickScreanTimes\":1,\"clickStarTimes\":0}", Lines("doLogoutRecord", appId).Single());
        // The player quit 0.5 s after the click: the last show never ran.
        Assert.Single(Regex.Matches(output, Regex.Escape("[CMD] show")));
    }

    [Fact]
    public void CancelClosesTheDialogAndARepeatedBackKeyDoesNotStackDialogs()
    {
        string output = Harness.Play("wait 3; key escape; wait 1; key escape; wait 1; show; call TipBoard_quitGame.Respond_btn_cancle; wait 2; show");
        int appId = Harness.AppId(output);
        string first = After(output, "show");
        Assert.Single(Regex.Matches(first.Substring(0, first.IndexOf("[CMD] call")), "PopPanel_QuitGame"));
        Assert.DoesNotContain("PopPanel_QuitGame", After(output, "wait 2"));
        Assert.Empty(Lines("doLogoutRecord", appId));
        Assert.Contains("[CMD] wait 2\n", output);
    }

    [Fact]
    public void BackgroundSendsTheLogoutRecordAndOnlyTheForegroundReadsItsReplyAndSendsTheLoginRecord()
    {
        using (var player = new LivePlayer("--module MainSceneModule"))
        {
            string output = player.Do("wait 3; tap imgNoBgFlare; wait 1; pause; wait 2");
            int appId = Harness.AppId(output);
            // The logout record leaves from the pause handler; in the background no frame runs, so its reply waits.
            Assert.Contains("\"clickScreanTimes\":1,\"clickStarTimes\":0}", Lines("doLogoutRecord", appId).Single());
            Assert.Empty(Lines("doLoginRecord", appId));
            Assert.DoesNotContain("POST_doLogoutRecord", output);
            output = After(player.Do("resume; wait 2"), "resume");
            Assert.Contains("POST_doLogoutRecord OK", output);
            Assert.Contains("POST_doLoginRecord OK", output);
            Assert.Single(Lines("doLoginRecord", appId));
        }
    }

    [Fact]
    public void QuitSavesTheMeteorGameState()
    {
        string data = Harness.NewDataFolder();
        Harness.Play("wait 3; quit", "--module MainSceneModule", data);
        string prefs = File.ReadAllText(Path.Combine(data, "persistent", "PlayerPrefs.json"));
        Assert.Matches("\"autoFetchTime\": \"s:\\d{14}\"", prefs);
        Assert.Contains("\"fetchedStarsNum\": \"i:0\"", prefs);
        Assert.Contains("\"createdCardNum\": \"i:0\"", prefs);
    }

    [Fact]
    public void AnOptionalUpdateOpensTheUrlOrCarriesOn()
    {
        using (var newer = new Server("--host 127.0.16.1 --version 1.1.0"))
        {
            string output = Harness.Play("wait 3; show; click UpdateVersionPanel/choiceConfirmBtn; click UpdateVersionPanel/choiceCancelBtn; wait 3; show",
                "--module MainSceneModule --server 127.0.16.1");
            string panel = After(output, "show");
            Assert.Contains("choiceConfirmBtn", panel);
            Assert.Contains("choiceCancelBtn", panel);
            Assert.DoesNotContain("confirmBtn [", panel.Replace("choiceConfirmBtn [", ""));
            Assert.Contains("OpenURL http://127.0.16.1:8080/starbaby-superer/download/starbaby-1.1.0.apk", output);
            Assert.DoesNotContain("getRecentCardsList", output.Substring(0, output.IndexOf("[CMD] click UpdateVersionPanel/choiceCancelBtn")));
            string after = After(output, "click UpdateVersionPanel/choiceCancelBtn");
            Assert.Contains("GET_getRecentCardsList request ok", after);
            Assert.DoesNotContain("UpdateVersionPanel [", after);
        }
    }

    [Fact]
    public void AForcedUpdateOffersOnlyTheDownloadAndNothingGoesOn()
    {
        using (var major = new Server("--host 127.0.16.2 --version 2.0.0"))
        {
            string output = Harness.Play("wait 3; show; click UpdateVersionPanel/choiceCancelBtn; click UpdateVersionPanel/confirmBtn; pause; resume; wait 3",
                "--module MainSceneModule --server 127.0.16.2");
            Assert.Contains("confirmBtn [", After(output, "show"));
            Assert.Contains("UpdateVersionPanel/choiceCancelBtn is not active", output);
            Assert.Contains("OpenURL http://127.0.16.2:8080/starbaby-superer/download/starbaby-2.0.0.apk", output);
            // Not logged in behind the prompt: no cards, no meteor settings, no logout record on the way out.
            Assert.DoesNotContain("getRecentCardsList", major.Output);
            Assert.DoesNotContain("doLogoutRecord", major.Output);
        }
    }

    [Fact]
    public void SilentHeartbeatsRaiseTheNetworkTipAndItsButtonReconnects()
    {
        using (var hung = new Server("--host 127.0.16.4"))
        using (var player = new LivePlayer("--module LoginModule --server 127.0.16.4"))
        {
            player.Do("input AccountName tester; select ServerName 127.0.16.4; select PortName 10000; call LoginView.OnClickLogin; wait 20");
            // The server stops answering but keeps the link: only the watchdog can notice.
            hung.Signal("STOP");
            string output = player.Do("wait 45; show");
            Assert.DoesNotContain("网络发生异常断开", output);
            // Checks every 15 s: the first after the stop still sees a reply, the next three count misses,
            // the fourth silent one (about 70 s after the stop) raises the tip.
            output = player.Do("wait 30; show");
            Assert.Contains("heart beat info Disappeared!", output);
            Assert.Contains("LB_tipInfo [UILabel] text=\"网络发生异常断开，请再次尝试连接..\"", output);
            Assert.DoesNotContain("SocketManager: link lost", output);
            hung.Signal("CONT");
            output = player.Do("click PopPanel_SureTip/UB_sure; wait 2; show");
            Assert.Contains("断开socket连接，并试图去重新连接socket!", output);
            Assert.Equal(2, Regex.Matches(output, "SocketManager: connected to 127.0.16.4:10000").Count);
            Assert.Equal(2, Regex.Matches(output, "reciveInfo cmd->helloFromU3D").Count);
            Assert.DoesNotContain("PopPanel_", After(output, "wait 2"));
        }
    }
}

// The socket side: LoginView -> LoginCommand -> LoginProxy -> SocketManager, the hello through
// CommandTimeover, the heartbeat that AccountLoginDataManager counts for Engine's watchdog, the 9998 push, and
// Engine's crash and reconnect flow against a server that goes away and comes back.
using System.IO;
using Xunit;

[Collection("server")]
public class LoginTests
{
    const string Login = "input AccountName tester; select ServerName 127.0.0.1; select PortName 10000; call LoginView.OnClickLogin";
    /// <summary>
    /// The tip the drop tests wait for with DoUntil; the heartbeat test needs it absent for the
    /// whole two minutes.
    /// </summary>
    const string DisconnectTip = "网络发生异常断开，请再次尝试连接..";

    [Fact]
    public void LoginConnectsToThePickedServerAndPortAndLastLoginToTheSavedOnes()
    {
        // A server of its own on another host and port 10001, ended by the using, so a successful
        // connect proves the picked pair was used rather than the shared server's.
        using (var second = new Server("--host 127.0.16.6 --socket-port 10001"))
        {
            string data = Harness.NewDataFolder();
            string output = Harness.Play(Login.Replace("127.0.0.1", "127.0.16.6").Replace("10000", "10001") + "; wait 3",
                "--module LoginModule --server 127.0.16.6", data);
            Assert.DoesNotContain("is not among", output);
            Assert.Contains("-----------LoginCommand--------", output);
            Assert.Contains("SocketManager: connected to 127.0.16.6:10001", output);
            Assert.Contains("[socket] 9999 hello", second.Output);
            // Saved values carry a type prefix, "s:" for strings and "i:" for ints, so the port is
            // checked as an int.
            string prefs = File.ReadAllText(Path.Combine(data, "persistent", "PlayerPrefs.json"));
            Assert.Contains("\"ACCOUNTNAME\": \"s:tester\"", prefs);
            Assert.Contains("\"SERVERNAME\": \"s:127.0.16.6\"", prefs);
            Assert.Contains("\"PORT\": \"i:10001\"", prefs);
            // After a restart pointed at the shared server, the saved server and port are used, not the settings' address.
            output = Harness.Play("call LoginView.OnClickLastLogin; wait 2", "--module LoginModule", data);
            Assert.Contains("SocketManager: connected to 127.0.16.6:10001", output);
            Assert.Contains("reciveInfo cmd->helloFromU3D", output);
        }
    }

    [Fact]
    public void AnEmptyAccountOnlyLogs()
    {
        string data = Harness.NewDataFolder();
        // No account is typed, so the login must stop before LoginCommand runs or any socket
        // opens.
        string output = Harness.Play("select ServerName 127.0.0.1; select PortName 10000; call LoginView.OnClickLogin; wait 5", "--module LoginModule", data);
        Assert.Contains("Please input your account name", output);
        Assert.DoesNotContain("LoginCommand", output);
        Assert.DoesNotContain("SocketManager: connected", output);
        // This passes when the prefs file is missing or when it exists without ACCOUNTNAME; it
        // fails only if the account was saved.
        Assert.False(File.Exists(Path.Combine(data, "persistent", "PlayerPrefs.json")) &&
            File.ReadAllText(Path.Combine(data, "persistent", "PlayerPrefs.json")).Contains("ACCOUNTNAME"));
    }

    [Fact]
    public void TheHelloIsAnsweredAndHeartbeatsKeepTheWatchdogQuiet()
    {
        // 120 s at one beat per 5 s is 24 beats; the range 22 to 26 allows for timing at either
        // end of the run.
        string output = Harness.Play(Login + "; wait 120; show", "--module LoginModule");
        Assert.Contains("reciveInfo cmd->helloFromU3D------------------------------>hello from the stand-in server, you said: come form u3dClient_hello!!", output);
        // One heartbeat every 5 s, each answered and counted; the 15 s checks never miss four times.
        int beats = Harness.Count(output, "revice heart-------------------->");
        Assert.InRange(beats, 22, 26);
        Assert.DoesNotContain("heart beat info Disappeared", output);
        Assert.DoesNotContain(DisconnectTip, output);
        Assert.DoesNotContain("[ERROR]", output);
    }

    [Fact]
    public void TheServerTimePushIsDecodedAndLogged()
    {
        string output = Harness.Play(Login + "; wait 1", "--module LoginModule");
        // Only the date and time format is checked, since the value is whatever the server's clock
        // reads.
        Assert.Matches(@"reciveInfo cmd->getServerTime-+>server time \d{4}-\d\d-\d\d \d\d:\d\d:\d\d", output);
    }

    [Fact]
    public void AnUnansweredHelloTimesOutAndItsRetryIsAnswered()
    {
        using (var server = new Server("--host 127.0.16.5"))
        {
            // A paused server still takes the connection (the kernel's backlog) but answers nothing.
            server.Signal("STOP");
            using (var player = new LivePlayer("--module LoginModule --server 127.0.16.5"))
            {
                // The 12 s wait lets the unanswered hello reach its timeout tip while the paused
                // server keeps the link open.
                string output = player.Do(Login.Replace("127.0.0.1", "127.0.16.5") + "; wait 12; show");
                Assert.Contains("SocketManager: connected to 127.0.16.5:10000", output);
                Assert.Contains("网络请求处理超时,请重新尝试!", output);
                Assert.DoesNotContain("reciveInfo cmd->helloFromU3D", output);
                server.Signal("CONT");
                // After CONT, the OK on the timeout tip sends the hello again, and this time it is
                // answered.
                output = player.DoUntil("click PopPanel_SureTip/UB_sure; wait 2", "reciveInfo cmd->helloFromU3D");
                Assert.DoesNotContain("[ERROR]", output);
            }
        }
    }

    [Fact]
    public void ADroppedSocketShowsTheTipAndReconnectsOnceTheServerIsBack()
    {
        using (var server = new Server("--host 127.0.16.3"))
        using (var player = new LivePlayer("--module LoginModule --server 127.0.16.3"))
        {
            string output = player.Do(Login.Replace("127.0.0.1", "127.0.16.3") + "; wait 10");
            // One hello before the drop sets the baseline, so a count of 2 later shows exactly one
            // more hello after the reconnect.
            Assert.Equal(1, Harness.Count(output, "reciveInfo cmd->helloFromU3D"));
            // Ending the server while the player stays connected is what drops the link.
            server.Dispose();
            output = player.DoUntil("wait 1; show", DisconnectTip);
            Assert.Contains("SocketManager: link lost", output);
            // The server is still down: the reconnect fails into the retry tip.
            output = player.Do("click PopPanel_SureTip/UB_sure; wait 1; show");
            Assert.Contains("SocketManager: connect to 127.0.16.3:10000 failed", output);
            Assert.Contains("Info:网络连接尝试失败，请再次尝试连接!", output);
            // A new server on the same host and port brings the server back before the retry tip's
            // OK is clicked.
            using (new Server("--host 127.0.16.3"))
            {
                output = player.Do("click PopPanel_NetTip_Exce/UB_sure; wait 2; show");
                Assert.Equal(2, Harness.Count(output, "reciveInfo cmd->helloFromU3D"));
                // Only the text after the last show is searched, so tips printed before the
                // reconnect do not fail it.
                Assert.DoesNotContain("PopPanel_", output.Substring(output.LastIndexOf("[CMD] show")));
                // The earlier link's heartbeat loop has stopped: one heartbeat every 5 s, as before the drop.
                output = player.Do("wait 20");
                // Counting starts at the last "wait 20": 20 s at one beat per 5 s is 4 beats, and
                // a second live heartbeat loop would roughly double that.
                Assert.InRange(Harness.Count(output.Substring(output.LastIndexOf("[CMD] wait 20")), "revice heart-------------------->"), 3, 5);
            }
        }
    }

    [Fact]
    public void LoggingInAgainWhileTheDisconnectTipShowsGreetsTheServer()
    {
        using (var server = new Server("--host 127.0.16.3"))
        using (var player = new LivePlayer("--module LoginModule --server 127.0.16.3"))
        {
            player.Do(Login.Replace("127.0.0.1", "127.0.16.3") + "; wait 2");
            server.Dispose();
            player.DoUntil("wait 1; show", DisconnectTip);
            using (new Server("--host 127.0.16.3"))
            {
                // Engine ends a reconnect that was never started (its timer not made yet); LoginProxy still greets.
                string output = player.Do("call LoginView.OnClickLogin; wait 2");
                // Two hellos mean the one from before the drop plus the one from this second
                // login.
                Assert.Equal(2, Harness.Count(output, "reciveInfo cmd->helloFromU3D"));
                Assert.DoesNotContain("[ERROR]", output);
            }
        }
    }
}

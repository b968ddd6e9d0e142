// The socket side (issue 10): LoginView -> LoginCommand -> LoginProxy -> SocketManager, the hello through
// CommandTimeover, the heartbeat that AccountLoginDataManager counts for Engine's watchdog, the 9998 push, and
// Engine's crash and reconnect flow against a server that goes away and comes back.
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

/// <summary>
/// The player fed step by step through a named pipe, so a test can stop, pause or restart a server between
/// steps. Each Do returns once the player has run the commands given.
/// </summary>
sealed class LivePlayer : IDisposable
{
    readonly Process process;
    readonly StringBuilder output = new StringBuilder();
    readonly StreamWriter input;
    int step;

    public LivePlayer(string options)
    {
        string data = Harness.NewDataFolder();
        Directory.CreateDirectory(data);
        string pipe = Path.Combine(data, "commands");
        Process.Start("mkfifo", "\"" + pipe + "\"").WaitForExit();
        process = Harness.Start("Player.dll", options + " --data \"" + data + "\" \"" + pipe + "\"", output);
        Task<FileStream> open = Task.Run(() => new FileStream(pipe, FileMode.Open, FileAccess.Write));
        Assert.True(open.Wait(60000), "the player did not open its command pipe: " + Output);
        input = new StreamWriter(open.Result) { AutoFlush = true };
    }

    public string Output { get { lock (output) return output.ToString(); } }

    public string Do(string commands)
    {
        // The player echoes a command once the ones before it are done, so an echoed marker ends the step.
        string marker = "wait 0.02" + (++step);
        input.Write(commands.Replace("; ", "\n") + "\n" + marker + "\n");
        for (int i = 0; i < 1200 && !Output.Contains("[CMD] " + marker + "\n"); i++) Thread.Sleep(50);
        Assert.Contains("[CMD] " + marker + "\n", Output);
        return Output;
    }

    /// <summary>Repeats the commands until the output holds text (something that happens in real time).</summary>
    public string DoUntil(string commands, string text)
    {
        for (int i = 0; i < 100 && !Output.Contains(text); i++) Do(commands);
        Assert.Contains(text, Output);
        return Output;
    }

    public void Dispose()
    {
        input.Dispose();
        if (!process.WaitForExit(30000)) process.Kill(true);
    }

    /// <summary>A stand-in server of its own on host, as a process the test can pause (kill -STOP) and go on.</summary>
    public static Process StartServer(string host, StringBuilder log)
    {
        Process p = Harness.Start("GameServer.dll", "--host " + host, log);
        for (int i = 0; i < 200 && !log.ToString().Contains("listening on"); i++) Thread.Sleep(50);
        return p;
    }

    public static void Signal(Process p, string signal)
    {
        Process.Start("kill", "-" + signal + " " + p.Id).WaitForExit();
    }
}

[Collection("server")]
public class LoginTests
{
    const string Login = "input AccountName tester; select ServerName local; select PortName 10000; call LoginView.OnClickLogin";
    const string DisconnectTip = "网络发生异常断开，请再次尝试连接..";

    static int Count(string text, string part)
    {
        return Regex.Matches(text, Regex.Escape(part)).Count;
    }

    [Fact]
    public void LoginSavesTheValuesAndConnectsToTheSettingsAddress()
    {
        string data = Harness.NewDataFolder();
        string output = Harness.Play(Login + "; wait 1", "--module LoginModule", data);
        // The chosen server and port are saved; the socket goes to GameConfig's address (LoginProxy ignores the body).
        Assert.Contains("-----------LoginCommand--------", output);
        Assert.Contains("SocketManager: connected to 127.0.0.1:10000", output);
        string prefs = File.ReadAllText(Path.Combine(data, "persistent", "PlayerPrefs.json"));
        Assert.Contains("\"ACCOUNTNAME\": \"s:tester\"", prefs);
        Assert.Contains("\"SERVERNAME\": \"s:local\"", prefs);
        Assert.Contains("\"PORT\": \"i:10000\"", prefs);
    }

    [Fact]
    public void AnEmptyAccountOnlyLogs()
    {
        string data = Harness.NewDataFolder();
        string output = Harness.Play("select ServerName local; select PortName 10000; call LoginView.OnClickLogin; wait 5", "--module LoginModule", data);
        Assert.Contains("Please input your account name", output);
        Assert.DoesNotContain("LoginCommand", output);
        Assert.DoesNotContain("SocketManager: connected", output);
        Assert.False(File.Exists(Path.Combine(data, "persistent", "PlayerPrefs.json")) &&
            File.ReadAllText(Path.Combine(data, "persistent", "PlayerPrefs.json")).Contains("ACCOUNTNAME"));
    }

    [Fact]
    public void LastLoginAfterARestartConnectsWithTheSavedValues()
    {
        string data = Harness.NewDataFolder();
        Harness.Play(Login + "; wait 1", "--module LoginModule", data);
        string output = Harness.Play("call LoginView.OnClickLastLogin; wait 2", "--module LoginModule", data);
        Assert.Contains("-----------LoginCommand--------", output);
        Assert.Contains("SocketManager: connected to 127.0.0.1:10000", output);
        Assert.Contains("reciveInfo cmd->helloFromU3D", output);
        Assert.Contains("\"ACCOUNTNAME\": \"s:tester\"", File.ReadAllText(Path.Combine(data, "persistent", "PlayerPrefs.json")));
    }

    [Fact]
    public void TheHelloIsAnsweredAndHeartbeatsKeepTheWatchdogQuiet()
    {
        string output = Harness.Play(Login + "; wait 120; show", "--module LoginModule");
        Assert.Contains("reciveInfo cmd->helloFromU3D------------------------------>hello from the stand-in server, you said: come form u3dClient_hello!!", output);
        // One heartbeat every 5 s, each answered and counted; the 15 s checks never miss four times.
        int beats = Count(output, "revice heart-------------------->");
        Assert.InRange(beats, 22, 26);
        Assert.DoesNotContain("heart beat info Disappeared", output);
        Assert.DoesNotContain(DisconnectTip, output);
        Assert.DoesNotContain("[ERROR]", output);
    }

    [Fact]
    public void TheServerTimePushIsDecodedAndLogged()
    {
        string output = Harness.Play(Login + "; wait 1", "--module LoginModule");
        Assert.Matches(@"reciveInfo cmd->getServerTime-+>server time \d{4}-\d\d-\d\d \d\d:\d\d:\d\d", output);
    }

    [Fact]
    public void AnUnansweredHelloTimesOutAndItsRetryIsAnswered()
    {
        var log = new StringBuilder();
        Process server = LivePlayer.StartServer("127.0.16.5", log);
        try
        {
            // A paused server still takes the connection (the kernel's backlog) but answers nothing.
            LivePlayer.Signal(server, "STOP");
            using (var player = new LivePlayer("--module LoginModule --server 127.0.16.5"))
            {
                string output = player.Do(Login + "; wait 12; show");
                Assert.Contains("SocketManager: connected to 127.0.16.5:10000", output);
                Assert.Contains("网络请求处理超时,请重新尝试!", output);
                Assert.DoesNotContain("reciveInfo cmd->helloFromU3D", output);
                LivePlayer.Signal(server, "CONT");
                output = player.DoUntil("click PopPanel_SureTip/UB_sure; wait 2", "reciveInfo cmd->helloFromU3D");
                Assert.DoesNotContain("[ERROR]", output);
            }
        }
        finally
        {
            LivePlayer.Signal(server, "CONT");
            server.Kill(true);
        }
    }

    [Fact]
    public void ADroppedSocketShowsTheTipAndReconnectsOnceTheServerIsBack()
    {
        using (var server = new Server("--host 127.0.16.3"))
        using (var player = new LivePlayer("--module LoginModule --server 127.0.16.3"))
        {
            string output = player.Do(Login + "; wait 10");
            Assert.Equal(1, Count(output, "reciveInfo cmd->helloFromU3D"));
            server.Dispose();
            output = player.DoUntil("wait 1; show", DisconnectTip);
            Assert.Contains("SocketManager: link lost", output);
            // The server is still down: the reconnect fails into the retry tip.
            output = player.Do("click PopPanel_SureTip/UB_sure; wait 1; show");
            Assert.Contains("SocketManager: connect to 127.0.16.3:10000 failed", output);
            Assert.Contains("Info:网络连接尝试失败，请再次尝试连接!", output);
            using (new Server("--host 127.0.16.3"))
            {
                output = player.Do("click PopPanel_NetTip_Exce/UB_sure; wait 2; show");
                Assert.Equal(2, Count(output, "reciveInfo cmd->helloFromU3D"));
                Assert.DoesNotContain("PopPanel_", output.Substring(output.LastIndexOf("[CMD] show")));
            }
        }
    }

    [Fact]
    public void LoggingInAgainWhileTheDisconnectTipShowsGreetsTheServer()
    {
        using (var server = new Server("--host 127.0.16.3"))
        using (var player = new LivePlayer("--module LoginModule --server 127.0.16.3"))
        {
            player.Do(Login + "; wait 2");
            server.Dispose();
            player.DoUntil("wait 1; show", DisconnectTip);
            using (new Server("--host 127.0.16.3"))
            {
                // Engine ends a reconnect that was never started (its timer not made yet); LoginProxy still greets.
                string output = player.Do("call LoginView.OnClickLogin; wait 2");
                Assert.Equal(2, Count(output, "reciveInfo cmd->helloFromU3D"));
                Assert.DoesNotContain("[ERROR]", output);
            }
        }
    }
}

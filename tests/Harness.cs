// Runs the game as a player does: the stand-in server and the start program each in a process of their own,
// the player fed a command script; a test reads what both printed.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class Server : IDisposable
{
    readonly Process process;
    readonly StringBuilder output = new StringBuilder();
    static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
    readonly string address;
    bool stopped;

    public Server() : this("") { }

    internal Server(string args)
    {
        process = Harness.Start("GameServer.dll", args, output);
        // The socket side says "listening on" first; the HTTP side's line comes last, once both take requests.
        for (int i = 0; i < 200 && !Printed.Contains("[http] listening on"); i++) Thread.Sleep(50);
        address = Regex.Match(Printed, @"\[http\] listening on ([^/,]+)").Groups[1].Value;
    }

    string Printed { get { lock (output) return output.ToString(); } }

    /// <summary>What the server printed so far: one line a request. Its lines come through a pipe and reach the
    /// test a moment later, so a path of its own, which the server logs as a 404, marks the end: once that line is
    /// here, so is every line printed before it. A stopped or ended server prints nothing more and is not asked.</summary>
    public string Output
    {
        get
        {
            if (stopped || process.HasExited) return Printed;
            string path = "/output-end-" + Guid.NewGuid().ToString("N");
            http.GetAsync("http://" + address + path).ContinueWith(t => t.Exception);
            for (int i = 0; i < 400 && !Printed.Contains(path + " -> 404"); i++) Thread.Sleep(25);
            return Printed;
        }
    }

    /// <summary>The server's lines for one endpoint and one player (key: the field holding the player's id), in order.</summary>
    public string[] Lines(string endpoint, string key, int appId)
    {
        return Output.Split('\n').Where(l => l.StartsWith("[http] " + endpoint + " ") && l.Contains("\"" + key + "\":" + appId + ",")).ToArray();
    }

    /// <summary>Sends the server process a signal: STOP pauses it (links stay, nothing is answered), CONT goes on.</summary>
    public void Signal(string signal)
    {
        Process.Start("kill", "-" + signal + " " + process.Id).WaitForExit();
        stopped = signal == "STOP";
    }

    public void Dispose()
    {
        try { process.Kill(true); process.WaitForExit(5000); } catch (InvalidOperationException) { }
    }
}

[CollectionDefinition("server")]
public class ServerCollection : ICollectionFixture<Server> { }

public static class Harness
{
    public static readonly string Root = FindRoot();

    /// <summary>Runs the start program on a fresh data folder (or the one given, for a restart) with the
    /// commands given one a line; returns what it printed.</summary>
    public static string Play(string commands, string options = "--module MainSceneModule", string data = null)
    {
        data = data ?? NewDataFolder();
        string script = Path.Combine(data, "script-" + Guid.NewGuid().ToString("N") + ".txt");
        Directory.CreateDirectory(data);
        File.WriteAllText(script, commands.Replace("; ", "\n"));
        var output = new StringBuilder();
        Process p = Start("Player.dll", options + " --data \"" + data + "\" \"" + script + "\"", output);
        if (!p.WaitForExit(180000)) { p.Kill(true); output.Append("\n[TEST] player timed out"); }
        p.WaitForExit();
        lock (output) return output.ToString();
    }

    public static string NewDataFolder()
    {
        return Path.Combine(Path.GetTempPath(), "starbaby-tests", Guid.NewGuid().ToString("N"));
    }

    /// <summary>A fresh data folder holding cards caught but not yet posted, as the game saves them at quit.</summary>
    public static string Caught(int cards)
    {
        string data = NewDataFolder();
        Directory.CreateDirectory(Path.Combine(data, "persistent"));
        File.WriteAllText(Path.Combine(data, "persistent", "PlayerPrefs.json"), "{\"pf_gainedCardAmount\":\"i:" + cards + "\"}");
        return data;
    }

    /// <summary>The player's id that getDeviceId gave this run.</summary>
    public static int AppId(string output)
    {
        Match m = Regex.Match(output, @"device id------->(\d+)");
        Assert.True(m.Success, output);
        return int.Parse(m.Groups[1].Value);
    }

    /// <summary>What the n-th `show` (from 1) printed: the lines after it up to the next command.</summary>
    public static string Screen(string output, int n)
    {
        return Regex.Split(output, @"\[CMD\] show\r?\n").Skip(n).First().Split("[CMD]")[0];
    }

    public static int Count(string text, string part)
    {
        return Regex.Matches(text, Regex.Escape(part)).Count;
    }

    internal static Process Start(string dll, string args, StringBuilder output)
    {
        var info = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, dll) + "\" " + args)
        {
            RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false, WorkingDirectory = Root,
        };
        var p = new Process { StartInfo = info };
        DataReceivedEventHandler add = (s, e) => { if (e.Data != null) lock (output) output.AppendLine(e.Data); };
        p.OutputDataReceived += add;
        p.ErrorDataReceived += add;
        p.Start();
        p.BeginOutputReadLine();
        p.BeginErrorReadLine();
        return p;
    }

    // The repository holding this file: the player finds the server's key and the shipped data there.
    static string FindRoot([CallerFilePath] string here = "")
    {
        return Path.GetDirectoryName(Path.GetDirectoryName(here));
    }
}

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

    /// <summary>Types quit; true once the player has ended (within a minute).</summary>
    public bool Quit()
    {
        input.Write("quit\n");
        return process.WaitForExit(60000);
    }

    public void Dispose()
    {
        input.Dispose();
        if (!process.WaitForExit(30000)) process.Kill(true);
    }
}

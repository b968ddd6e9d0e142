// Runs the game as a player does: the stand-in server and the start program each in a process of their own,
// the player fed a command script; a test reads what both printed.
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class Server : IDisposable
{
    readonly Process process;
    readonly StringBuilder output = new StringBuilder();

    public Server() : this("") { }

    internal Server(string args)
    {
        process = Harness.Start("GameServer.dll", args, output);
        for (int i = 0; i < 200 && !Output.Contains("listening on"); i++) Thread.Sleep(50);
    }

    /// <summary>What the server printed so far: one line a request.</summary>
    public string Output { get { lock (output) return output.ToString(); } }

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

/*
 * Drives the game's scene components with Harness.Play, which runs a player script of `add`,
 * `call` and `wait` commands with command-line options, optionally against a given data folder,
 * and returns the text it printed. The tests check that text and the files left in the folder.
 * JsonTest reads from a Server that runs only for its using block. FrameMultipleAnimation is
 * instead run in this process by Animate, which pumps Runtime.Frame on a real-time loop.
 */
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine.StandIn;
using Xunit;

/// <summary>Components that a scene attaches and no code creates, attached with the player's `add`.</summary>
[Collection("server")]
public class SceneComponentTests
{
    [Fact]
    public void OutLogWritesOnlyTheTaggedLinesAndOnlyAtLogLevelNormal()
    {
        // A fresh folder means cache/Log starts absent, so only this run's files are read.
        string data = Harness.NewDataFolder();
        // BounsValue logs tagged lines on Start; `call OutLog.Log` with no argument throws: an untagged error line.
        string output = Harness.Play("add Logs OutLog; add Hit BounsValue; call OutLog.Log; wait 31", "--module MainSceneModule --log Normal", data);
        // The untagged error still reaches the printed output, although the files below must not
        // hold it.
        Assert.Contains("[ERROR] NullReferenceException", output);
        // Directory.GetFiles throws if no Log folder was created, so this also requires that
        // logging wrote something.
        string[] lines = Directory.GetFiles(Path.Combine(data, "cache", "Log")).SelectMany(File.ReadAllLines).ToArray();
        Assert.Contains("[StarBaby] hit size:(1.0, 1.0, 1.0)", lines);
        // Every file line carries the tag, so the NullReferenceException line was kept out of the
        // files.
        Assert.All(lines, l => Assert.Contains("StarBaby", l));

        string other = Harness.NewDataFolder();
        // At log level All the component writes nothing, not even an empty Log folder.
        Harness.Play("add Logs OutLog; wait 31", "--module MainSceneModule --log All", other);
        Assert.False(Directory.Exists(Path.Combine(other, "cache", "Log")));
    }

    [Fact]
    public void SqlliteManagerCopiesTheDatabaseOnceAndLogsTheUpdatedRow()
    {
        string data = Harness.NewDataFolder();
        // The folder is new, so the database is absent and must be copied first.
        string first = Harness.Play("add Db SqlliteManager; wait 3", "--module MainSceneModule", data);
        Assert.Contains("Copy file from streaminAssets to persistentDataPath", first);
        Assert.Contains("findData_qq->123456", first);

        // The same folder is reused, so the copy already exists and no asset path is printed.
        string again = Harness.Play("add Db SqlliteManager; wait 3", "--module MainSceneModule", data);
        Assert.DoesNotContain("asset path is", again);
        // Single fails on zero or on several matches, so the name is printed exactly once.
        Assert.Single(Regex.Matches(again, "findData_name->测试用户"));
        Assert.Contains("findData_qq->123456", again);
        Assert.Contains("Test succeeded!", again);
    }

    [Fact]
    public void JsonTestLogsEachFieldOfTheServersMeteorConfigAndSkipsMissingData()
    {
        // Each server gets its own host and port, so the two blocks cannot answer each other's
        // requests.
        using (new Server("--host 127.0.12.2 --socket-port 10122 --meteor 70,20,6"))
        {
            string output = Harness.Play("add J JsonTest; wait 1", "--module MainSceneModule --server 127.0.12.2");
            Assert.Contains("request code : 0", output);
            Assert.Contains("request starFlySpeed : 70", output);
            Assert.Contains("request starFrequency : 20", output);
            Assert.Contains("request msg : ok", output);
        }
        using (new Server("--host 127.0.12.3 --socket-port 10123 --meteor none"))
        {
            // With no meteor config the reply still holds msg, but the field lines are skipped.
            string output = Harness.Play("add J JsonTest; wait 1", "--module MainSceneModule --server 127.0.12.3");
            Assert.Contains("request msg : ok", output);
            Assert.DoesNotContain("request starFlySpeed", output);
        }
    }

    /// <summary>Runs the game's FrameMultipleAnimation in this process (its PlayAnimation ticks on a real-time timer,
    /// which the player's simulated `wait` outruns): frames until the end call-back, at most 5 s, then a few more.</summary>
    static (UISprite sprite, UIAtlas[] atlases, int ends) Animate(string name, int length, bool zeroBegan, bool stopResume)
    {
        // Every field below is set before the first Runtime.Frame, so the component's first update
        // sees them.
        var go = new UnityEngine.GameObject("Fx");
        var sprite = go.AddComponent<UISprite>();
        var atlases = new[] { new UnityEngine.GameObject("a0").AddComponent<UIAtlas>(), new UnityEngine.GameObject("a1").AddComponent<UIAtlas>() };
        // Frames 00 to 06 sit in atlas 0 and frames 07 to 12 in atlas 1, with two-digit names such
        // as boom07.
        atlases[0].spriteList.AddRange(Enumerable.Range(0, 7).Select(i => name + i.ToString("00")));
        atlases[1].spriteList.AddRange(Enumerable.Range(7, 6).Select(i => name + i.ToString("00")));
        var anim = go.AddComponent<FrameMultipleAnimation>();
        anim.all_atlas = atlases;
        anim.atlasSpriteName = name;
        anim.animationLength = length;
        anim.frameRate = 100;
        anim.isZeroBegan = zeroBegan;
        anim.stopResume = stopResume;
        int ends = 0;
        anim.call_back_end = () => ends++;
        var clock = Stopwatch.StartNew();
        // Sleep(1) lets the real-time timer advance between frames until the end call-back fires
        // or 5 s pass.
        while (ends == 0 && clock.ElapsedMilliseconds < 5000) { Runtime.Frame(); Thread.Sleep(1); }
        // The extra, slower frames give a second end call-back time to fire, so ends would count
        // it.
        for (int i = 0; i < 5; i++) { Runtime.Frame(); Thread.Sleep(20); }
        UnityEngine.Object.Destroy(go);
        // One more frame lets Destroy take effect before the next test runs.
        Runtime.Frame();
        return (sprite, atlases, ends);
    }

    [Fact]
    public void FrameAnimationNamesFramesWithTwoDigitsAndCallsBackOnceAtTheEnd()
    {
        // Counted from 01 without isZeroBegan: the 10th and last frame stays shown, from the atlas that holds it.
        var counted = Animate("boom", 10, zeroBegan: false, stopResume: false);
        Assert.Equal(1, counted.ends);
        // Counting from 01, the tenth frame is boom10, which is in atlas 1 (07 to 12), so this
        // checks the switch of atlas.
        Assert.Equal("boom10", counted.sprite.spriteName);
        Assert.Same(counted.atlases[1], counted.sprite.atlas);

        // Counted from 00, and stopResume shows the first frame again at the end.
        var resumed = Animate("boom", 3, zeroBegan: true, stopResume: true);
        Assert.Equal(1, resumed.ends);
        // Three frames from 00 run boom00 to boom02, and stopResume goes back to boom00 in atlas
        // 0.
        Assert.Equal("boom00", resumed.sprite.spriteName);
        Assert.Same(resumed.atlases[0], resumed.sprite.atlas);
    }
}

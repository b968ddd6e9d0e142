// The main scene and the meteor game: each job played through the start program with the stand-in server,
// as a player would; the game's own TouchWatcher, LaunchMeteor, GeneratorMeteorManager, StarBabyControl and
// MainSceneView decide what a tap does.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Xunit;

[Collection("server")]
public class MeteorTests
{
    readonly Server server;
    public MeteorTests(Server server) { this.server = server; }

    /// <summary>The tutorial meteor stops on the screen; a tap on its head ends the tutorial and its card lands.</summary>
    const string Tutorial = "wait 3; tap MeteorTest/headCollider; wait 1.5";

    /// <summary>Taps on empty space every 4.5 s for about that long: the star baby (5 s without a tap) stays away.</summary>
    static string KeepTapping(int seconds) { return string.Concat(Enumerable.Repeat("; tap starBabyPos1; wait 4.5", seconds * 2 / 9)); }

    /// <summary>What each `show` printed.</summary>
    static string[] Shows(string output)
    {
        return output.Replace("\r", "").Split("[CMD] show").Skip(1).Select(s => s.Split("\n[CMD]")[0]).ToArray();
    }

    /// <summary>The number on the award-box badge in one `show` (0 when the badge is hidden).</summary>
    static int Badge(string show)
    {
        var m = Regex.Match(show, "lb_awardNum \\[UILabel\\] text=\"(\\d+)\"");
        return m.Success ? int.Parse(m.Groups[1].Value) : 0;
    }

    static string Pref(string data, string key)
    {
        var prefs = JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(Path.Combine(data, "persistent", "PlayerPrefs.json")));
        return prefs.TryGetValue(key, out var v) ? v : null;
    }

    static int Count(string text, string what) { return Regex.Matches(text, Regex.Escape(what)).Count; }

    [Fact]
    public void StartRegistersGetsTheConfigAndStopsTheTutorialMeteor()
    {
        string output = Harness.Play("wait 3; show");
        Assert.Contains("getDeviceId", server.Output);
        Assert.Contains("getRecentCardsList", server.Output);
        Assert.Contains("getConfigInfo (encrypted)", server.Output);
        // The config reply started the generator, which on a first run makes the one tutorial meteor: it stopped on
        // the screen with the hand hint, and the award box stays hidden.
        Assert.Equal(1, Count(output, "MeteorTest [LaunchMeteor"));
        Assert.Contains("tutorialHand_Sprite [UISprite]", output);
        Assert.DoesNotContain("btn_awardBox", output);
        Assert.DoesNotContain("[ERROR]", output);
    }

    [Fact]
    public void TutorialHeadTapEndsTheTutorialForGoodAndARestartSkipsIt()
    {
        string data = Harness.NewDataFolder();
        var first = Shows(Harness.Play(Tutorial + "; show; quit", data: data))[0];
        Assert.Equal("i:1", Pref(data, "Tutorialed"));
        Assert.Contains("btn_awardBox [UIButton Animator] button", first);
        Assert.Equal(1, Badge(first));
        Assert.Equal("i:1", Pref(data, "pf_gainedCardAmount"));

        var second = Shows(Harness.Play("wait 3; show", data: data))[0];
        // No tutorial: no hand, the award box shows at once with the saved card, and the stream runs.
        Assert.DoesNotContain("tutorialHand_Sprite", second);
        Assert.Contains("btn_awardBox [UIButton Animator] button", second);
        Assert.Equal(1, Badge(second));
        Assert.True(Count(second, "[LaunchMeteor") > 1);
    }

    [Fact]
    public void StreamSpawnsFromTheEmissionPointAndRecyclesMeteorsThatLeave()
    {
        var show = Shows(Harness.Play(Tutorial + "; wait 10; show"))[0];
        // About five meteors a second at the server's rate for 10 s: the ones that flew off the screen went back to
        // the pool, and the live ones fly under the emission point.
        int live = Count(show, "[LaunchMeteor");
        Assert.InRange(live, 4, 25);
        Assert.Equal(live, Regex.Matches(show, "\n      (MeteorTest|SpecialTestOne) \\[LaunchMeteor").Count);
        Assert.Contains("\n    emission\n      ", show);
    }

    [Fact]
    public void BodyTapShowsTheLightYearTipAndAMissTheNoTouchTipInstead()
    {
        string miss = "; wait 1.3; tap starBabyPos1; wait 0.3; show";
        var shows = Shows(Harness.Play("wait 3; tap MeteorTest/bodyCollider; show; tap starBabyPos1; show" + miss + miss));
        Assert.Contains("BodyExplosion [DestroyFx]", shows[0]);
        Assert.Matches("Label_missInfo \\[MeteorTailTip_ins\\][^\n]*\n +txtNumYear \\[UILabel\\] text=\"\\[FFFF00\\]\\d+\"", shows[0]);
        Assert.Equal(1, Count(shows[0], "MeteorTest [LaunchMeteor"));
        // One tip at a time: the miss shows its tip and closes the light-year one.
        Assert.Contains("MeteorNoTouchTip [MeteorNoTouchTip]", shows[1]);
        Assert.DoesNotContain("Label_missInfo", shows[1]);
        // The tip goes back to the pool after 1 s and its pulse with it: each later miss's tip pulses alike.
        string Scale(string show) { return Regex.Match(show, "MeteorNoTouchTip \\[MeteorNoTouchTip\\] scale=(\\S+)").Groups[1].Value; }
        Assert.NotEqual("", Scale(shows[2]));
        Assert.Equal(Scale(shows[2]), Scale(shows[3]));
    }

    [Fact]
    public void EachHeadHitExplodesTheMeteorAndGivesOneCardOnTheBadgeAndInThePrefs()
    {
        string data = Harness.NewDataFolder();
        string taps = string.Concat(Enumerable.Repeat("; wait 0.6; tap headCollider; show", 4));
        var shows = Shows(Harness.Play(Tutorial + taps + "; wait 1.5; show; quit", data: data));
        // A tap may land on a meteor still in the top-right corner, where taps do not count (the buttons are there).
        int heads = shows.Take(4).Count(s => s.Contains("HeadExplosion [DestroyFx]"));
        Assert.True(heads >= 1);
        Assert.Equal(1 + heads, Badge(shows[4]));
        Assert.Equal("i:" + (1 + heads), Pref(data, "pf_gainedCardAmount"));
    }

    [Fact]
    public void BigStarTakesTwentyHeadTapsForFiveCardsAndTheNextOneStartsAfresh()
    {
        string taps = string.Concat(Enumerable.Repeat("; tap SlowMeteor/headCollider; wait 0.05", 19));
        var shows = Shows(Harness.Play(Tutorial + KeepTapping(300) + "; tap starBabyPos1; wait 2.9; show; wait 1" + taps
            + "; show; tap SlowMeteor/headCollider; wait 1.5; show" + KeepTapping(295) + "; tap starBabyPos1; wait 3.5; "
            + "tap SlowMeteor/headCollider; wait 0.05; show"));
        // The big star is announced, the stream pauses and the screen is cleared for it.
        Assert.Contains("Label_slowMeteorComing [MeteorSlowComingTip_ins]", shows[0]);
        Assert.InRange(Count(shows[0], "[LaunchMeteor"), 1, 2);
        Assert.Contains("SlowMeteor [LaunchMeteor", shows[0]);
        // 19 head taps count up the combo and give nothing yet; the 20th gives 5 cards and the stream resumes.
        Assert.Contains("txtHitNum [UILabel] text=\"19\"", shows[1]);
        Assert.Equal(1, Badge(shows[1]));
        Assert.Equal(6, Badge(shows[2]));
        Assert.DoesNotContain("SlowMeteor", shows[2]);
        Assert.True(Count(shows[2], "[LaunchMeteor") > 0);
        // The next big star (the same pooled object) again pauses the stream and counts from 1.
        Assert.InRange(Count(shows[3], "[LaunchMeteor"), 1, 2);
        Assert.Contains("txtHitNum [UILabel] text=\"1\"", shows[3]);
        Assert.Equal(6, Badge(shows[3]));
    }

    [Fact]
    public void StarBabyCollectsWhileIdleItsPopupsOpenAgainAndTheNextLaunchCredits()
    {
        // The helper counts its cards by the game's own clock (DateTime.Now), so the frames keep to the wall clock. The
        // tutorial tap at 3 s restarts the 5 s countdown: the run starts at 8 s, and at the server's 6 s interval its
        // count is taken at 8, 14, 20 and 26 s; the tap at 25.8 s ends it with at least one whole interval counted.
        // The helper's last catch (0.2 s after a count) is long over then: one ending in the tap's own frame would add
        // its card after the run was credited.
        string data = Harness.NewDataFolder(), real = "--module MainSceneModule --time real";
        int Number(string show, string text)
        {
            Match m = Regex.Match(show, "text=\"" + text + "(-?\\d+)\"");
            Assert.True(m.Success, show);
            return int.Parse(m.Groups[1].Value);
        }
        int Saved(string key) { return int.Parse(Pref(data, key).Substring(2)); }
        var shows = Shows(Harness.Play(Tutorial + "; wait 4; show; click UB_sure; wait 17.1; tap starBabyPos1; wait 1.5; show; "
            + "click UB_sure; wait 5.2; show; wait 18.4; quit", real, data));
        Assert.Contains("xingzai_A [StarBodyZaiXing]", shows[0]);
        Assert.Contains("text=\"星仔出现，将帮助你自动摘星！\"", shows[0]);
        // With its popup closed, a tap ends the run: the helper goes and the result popup reports the run's cards. The
        // badge rose by just that much: the cards the helper caught flew into the box, the count made up the rest.
        Assert.DoesNotContain("xingzai_A", shows[1]);
        int won = Number(shows[1], "自动摘星结束，获得流星卡片:");
        Assert.True(won >= 1);
        Assert.Equal(Badge(shows[0]) + won, Badge(shows[1]));
        // Its OK starts the next 5 s countdown: the helper and its popup come again; the quit, just after that run's third
        // count, saves it.
        Assert.Contains("xingzai_A [StarBodyZaiXing]", shows[2]);
        Assert.Contains("text=\"星仔出现，将帮助你自动摘星！\"", shows[2]);
        int cards = Saved("pf_gainedCardAmount"), counted = Saved("fetchedStarsNum"), made = Saved("createdCardNum");

        // The next launch credits what that run counted and the intervals since its last count (a count may fall short by
        // one; quit and relaunch take less than one more), less the cards the helper already made; the popup's number
        // goes onto the badge and into the prefs.
        var next = Shows(Harness.Play("wait 3; show; quit", real, data))[0];
        int credit = Number(next, "获得流星卡片:");
        Assert.InRange(credit - counted + made, 0, 2);
        Assert.Equal(cards + credit, Badge(next));
        Assert.Equal(cards + credit, Saved("pf_gainedCardAmount"));
    }

    [Fact]
    public void PlanetsAndBackgroundParticlesRunOnPlaceholders()
    {
        string output = Harness.Play("wait 25; show");
        var show = Shows(output)[0];
        // A planet at once and one every 10-14 s, each removed after 635 frames: never more than two.
        Assert.InRange(Regex.Matches(show, "go\\d\\(Clone\\)").Count, 1, 2);
        Assert.Matches("Main Camera \\[Camera\\]\n  Particle System1.*\n  Particle System2.*\n  Particle System3", show);
        Assert.DoesNotContain("[ERROR]", output);
    }
}

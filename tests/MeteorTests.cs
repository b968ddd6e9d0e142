// Issue 6, the main scene and the meteor game: each job played through the start program with the stand-in server,
// as a player would (the game's own TouchWatcher, LaunchMeteor, GeneratorMeteorManager, StarBabyControl and
// MainSceneView decide what a tap does).
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

[Collection("server")]
public class MeteorTests
{
    readonly Server server;
    public MeteorTests(Server server) { this.server = server; }

    /// <summary>The tutorial meteor stops on the screen; a tap on its head ends the tutorial and its card lands.</summary>
    const string Tutorial = "wait 3; tap MeteorTest/headCollider; wait 1.5";

    /// <summary>The number the award-box badge showed at the last `show` (0 when the badge was hidden).</summary>
    static int Badge(string output)
    {
        var shows = output.Split("[CMD] show").Last();
        var m = Regex.Match(shows, "lb_awardNum \\[UILabel\\] text=\"(\\d+)\"");
        return m.Success ? int.Parse(m.Groups[1].Value) : 0;
    }

    static string Pref(string data, string key)
    {
        var json = Newtonsoft.Json.JsonConvert.DeserializeObject<System.Collections.Generic.Dictionary<string, string>>(
            File.ReadAllText(Path.Combine(data, "persistent", "PlayerPrefs.json")));
        return json.TryGetValue(key, out var v) ? v : null;
    }

    static int Count(string text, string what) { return Regex.Matches(text, Regex.Escape(what)).Count; }

    [Fact]
    public void StartRegistersGetsTheConfigAndStartsTheTutorialMeteor()
    {
        string output = Harness.Play("wait 3; show");
        string requests = server.Output;
        Assert.Contains("getDeviceId", requests);
        Assert.Contains("getRecentCardsList", requests);
        Assert.Contains("getConfigInfo (encrypted)", requests);
        // The config reply started the generator: the tutorial meteor stopped on screen with the hand hint.
        Assert.Contains("MeteorTest [LaunchMeteor FxColor FxColor]", output);
        Assert.Contains("tutorialHand_Sprite [UISprite]", output);
        Assert.DoesNotContain("[ERROR]", output);
    }

    [Fact]
    public void TutorialHeadTapEndsTheTutorialForGoodAndARestartSkipsIt()
    {
        string data = Harness.NewDataFolder();
        string first = Harness.Play(Tutorial + "; show; quit", data: data);
        Assert.Equal("i:1", Pref(data, "Tutorialed"));
        Assert.Contains("btn_awardBox [UIButton Animator] button", first);
        Assert.Equal(1, Badge(first));

        string second = Harness.Play("wait 3; show", data: data);
        Assert.DoesNotContain("tutorialHand_Sprite", second);
        // No tutorial: the award box shows from the start with the saved card, and the stream runs.
        Assert.Contains("btn_awardBox [UIButton Animator] button", second);
        Assert.Equal(1, Badge(second));
        Assert.Contains("SpecialTestOne [LaunchMeteor", second);
    }

    [Fact]
    public void StreamSpawnsFromTheEmissionPointAndRecyclesMeteorsThatLeave()
    {
        string output = Harness.Play(Tutorial + "; wait 2; show; wait 4; tap starBabyPos1; show");
        var shows = output.Split("[CMD] show").Skip(1).ToArray();
        int early = Count(shows[0], "[LaunchMeteor"), late = Count(shows[1], "[LaunchMeteor");
        // About five meteors a second at the server's rate 50; each leaves the screen in about 2 s.
        Assert.InRange(early, 4, 20);
        Assert.InRange(late, 4, 20);
        Assert.Contains("    emission\n      ", shows[1].Replace("\r", ""));
    }

    [Fact]
    public void HeadTapsGiveCardsBodyTapsTheLightYearTipAndMissesTheNoTouchTip()
    {
        string data = Harness.NewDataFolder();
        string output = Harness.Play(Tutorial + "; wait 1; tap headCollider; wait 0.2; tap headCollider; wait 1.5; show; "
            + "tap bodyCollider; show; tap starBabyPos1; show; quit", data: data);
        var shows = output.Split("[CMD] show").Skip(1).ToArray();
        // The tutorial card and two head taps; the badge and the saved count agree.
        Assert.Equal(3, Badge(shows[0]));
        Assert.Equal("i:3", Pref(data, "pf_gainedCardAmount"));
        Assert.Matches("Label_missInfo \\[MeteorTailTip_ins\\]", shows[1]);
        Assert.Matches("txtNumYear \\[UILabel\\] text=\"\\[FFFF00\\]\\d+\"", shows[1]);
        Assert.Contains("MeteorNoTouchTip [MeteorNoTouchTip]", shows[2]);
        // One tip at a time: the miss closed the light-year tip.
        Assert.DoesNotContain("Label_missInfo", shows[2]);
    }
}

// The dungeon and wakan modules started as the first module, with their tables, their socket commands
// and the stand-in server's dungeon and wakan state (each link starts from the same state).
using System;
using Xunit;

[Collection("server")]
public class ModuleTests
{
    const string Dungeons = "--module DungeonsModule", Wakan = "--module WakanModule";
    const string Map = "Dungeons/birthPos/mainPanel/";
    /// <summary>Opens chapter 2 on the map and picks its first level.</summary>
    const string ChooseLevel201 = "click " + Map + "chapterBtnList1; click " + Map + "chapterSandPannels1/buttons0; ";
    readonly Server server;

    public ModuleTests(Server server) { this.server = server; }

    [Fact]
    public void DungeonsModuleOpensTheMapWithTheUnlockedChaptersAndTheAttempts()
    {
        string output = Harness.Play("wait 30; show", Dungeons);
        string screen = Harness.Screen(output, 1);
        Assert.Contains("Dungeons [DungeonsScene]", screen);
        Assert.Contains("birthPos [DungeonsView]", screen);
        // Chapter 1 is cleared: chapters 1 and 2 open, 3 locked; chapter 1's award can be claimed; 1 of 5 attempts used.
        Assert.Contains("chapterBtnList1 [UIButton UIEventListener] button\n", screen.Replace("\r", ""));
        Assert.Contains("chapterBtnList2 [UIButton UIEventListener] button(disabled)", screen);
        Assert.Contains("getChapterAware [UIImageButton UIButton] button button", screen);
        Assert.Contains("tryTimesLB [UILabel] text=\"1\"", screen);
        Assert.Contains("maxTimesLB [UILabel] text=\"5\"", screen);
        Assert.Contains("sandPannelSprite [UISprite] sprite=title_chapter1", screen);
        // Each award slot shows its item's icon beside the count.
        Assert.Contains("chapterAwareIcoList1 [UISprite] sprite=1002", screen);
        Assert.Contains("chapterAwareIcoListVip0 [UISprite] sprite=1003", screen);
        Assert.DoesNotContain("[ERROR]", output);
    }

    [Fact]
    public void EachChapterPanelMapsItsOwnLevelsFromTheTable()
    {
        string output = Harness.Play("wait 30; click " + Map + "chapterBtnList1; show; click " + Map + "chapterSandPannels1/buttons0; show", Dungeons);
        string chapter2 = Harness.Screen(output, 1);
        // Chapter 2's first level (201) is the current one; its later levels are neither current nor cleared.
        Assert.Contains("chapterSandPannels1 [DungeonMainLevel]", chapter2);
        Assert.Contains("buttons0", chapter2);
        Assert.DoesNotContain("buttons1", chapter2);
        Assert.Contains("sprite=title_chapter2", chapter2);
        Assert.Contains("getChapterAware [UIImageButton UIButton] button(disabled)", chapter2);
        Assert.Contains("lvPassCondition [UILabel] text=\"击败全部怪物 2-1\"", Harness.Screen(output, 2));
    }

    [Fact]
    public void EnteringALevelShowsTheProgressAndTheQuitButtonThenQuitting()
    {
        string output = Harness.Play("wait 30; " + ChooseLevel201 + "call DungeonsView.OnEnterDungeons; wait 30; show; click Btn_quitFB; wait 30; show", Dungeons);
        Assert.Contains("[socket] 32001 enter 201, attempts 2/5", server.Output);
        string inside = Harness.Screen(output, 1);
        Assert.Contains("curDestTimesLB [UILabel] text=\"5\"", inside);
        Assert.Contains("maxDestTimesLB [UILabel] text=\"5\"", inside);
        Assert.Contains("\nBtn_quitFB [UIButton] button", inside.Replace("\r", ""));
        // Each kill push was decoded in order: the last of six holds 3 of 3 and 2 of 2.
        Assert.Contains("oneMon.progress:1", output);
        Assert.Contains("Recive Dungeon passed!", output);
        Assert.Contains("[socket] 32002 leave", server.Output);
        Assert.DoesNotContain("Btn_quitFB", Harness.Screen(output, 2));
    }

    [Fact]
    public void ClaimingAChapterAwardChangesItsStateAndAClaimedOneIsRefused()
    {
        string output = Harness.Play("wait 30; click " + Map + "getChapterAware; wait 30; show; "
            + "call DungeonsView.RespondBtn_getChapterPassedAware; wait 30; call DungeonsView.RespondBtn_getChapterPassedAware; wait 30", Dungeons);
        Assert.DoesNotContain("getChapterAware", Harness.Screen(output, 1));
        // A refusal (1) unblocks the button's guard, so the third press goes out again.
        int claimed = server.Output.IndexOf("[socket] 32005 chapter 1 award: claimed", StringComparison.Ordinal);
        Assert.True(claimed >= 0);
        Assert.Contains("[socket] 32005 chapter 1 award: refused\n[socket] 32005 chapter 1 award: refused", server.Output.Substring(claimed).Replace("\r", ""));
    }

    [Fact]
    public void WakanPagesShowTheNextLevelsRequirementsAndTheUpgradeResult()
    {
        const string page = "Wakan/birthPos/mainPanel/";
        string output = Harness.Play("wait 30; show; click " + page + "panel_talk/btn_wakanLV; show; click " + page + "panel_upgrade/Btn_ReqUpgradeLV; wait 30; show; "
            + "click " + page + "panel_upgrade/Btn_ReqUpgradeLV; wait 30; click " + page + "panel_upgrade/Btn_ReqUpgradeLV; wait 30", Wakan);
        Assert.Contains("Wakan [WakanScene]", output);
        Assert.Contains("nextLV_wakanValue [UILabel] text=\"100\"", Harness.Screen(output, 1));
        string upgrade = Harness.Screen(output, 2);
        Assert.Contains("nextLV_playerLV [UILabel] text=\"10\"", upgrade);
        Assert.Contains("nextLVCost_coin [UILabel] text=\"500\"", upgrade);
        Assert.Contains("nextLVAware_hp [UILabel] text=\"100\"", upgrade);
        Assert.Contains("Btn_ReqUpgradeLV [UIButton] button", upgrade);
        // Result 0: the page moves on to level 3's requirements. Result 3 (coins short) keeps further requests blocked.
        string after = Harness.Screen(output, 3);
        Assert.Contains("nextLV_playerLV [UILabel] text=\"20\"", after);
        Assert.Contains("nextLVCost_coin [UILabel] text=\"1000\"", after);
        Assert.Contains("[socket] 13050 wakan up: result 0, level 2", server.Output);
        Assert.Contains("[socket] 13050 wakan up: result 3, level 2", server.Output);
        Assert.Equal(3, output.Split("Requst upgrade wakan lv!").Length);
    }

    [Fact]
    public void EachLinkStartsFromTheSameStateAndAttemptsRunOut()
    {
        string output = Harness.Play("wait 30; " + ChooseLevel201 + "call DungeonsView.OnEnterDungeons; wait 30; call DungeonsView.OnQuitDungeons; "
            + string.Concat(System.Linq.Enumerable.Repeat("call DungeonsView.OnEnterDungeons; wait 30; ", 4)), Dungeons);
        Assert.Contains("[socket] 32001 enter 201, attempts 5/5", server.Output);
        Assert.Contains("[socket] 32001 enter 201 refused", server.Output);
        string again = Harness.Play("wait 30; show", Dungeons);
        Assert.Contains("tryTimesLB [UILabel] text=\"1\"", Harness.Screen(again, 1));
    }
}

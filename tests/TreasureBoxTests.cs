// The treasure box (cards, prizes and their panels), played through the start program against the stand-in server.
// Caught cards are seeded the way the game reads them at start (PlayerPrefs pf_gainedCardAmount). A card is clicked again
// only in a restarted player: the game throttles card clicks to one a real second (GlobalUtil.isNormalClick). `NAME#2` is the
// player's way to the second of several objects so named (the second card of the grid).
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

[Collection("server")]
public class TreasureBoxTests
{
    const string Open = "wait 0.2; call MainSceneView.Respond_btnAwardBox; wait 2; ";

    /// <summary>Two caught cards, the first opened with the map's tag (1: the film ticket prize, 3: the juice ad); returns the
    /// data folder. The box lists face-down cards first, so the opened one is then the second cell.</summary>
    static string OpenedCard(int tag)
    {
        string data = Harness.Caught(2);
        Harness.Play("wait 0.2; call MainSceneView.onClickMapBtn; wait 1; click n" + tag + "; wait 1; " + Open + "click GameObject/itemName; wait 2", data: data);
        return data;
    }

    [Fact]
    public void AwardBoxPostsCaughtCardsAndListsThemFaceDown()
    {
        string output = Harness.Play(Open + "show; call DragRecognizer.get_enabled", data: Harness.Caught(2));
        Assert.Contains("\"num\":2}", output);
        Assert.Contains("TreasureBoxPanel [TreasureBoxPanelNew", output);
        Assert.Equal(2, Harness.Count(output, "itemName [GetRecentlyItem"));
        Assert.Equal(2, Harness.Count(output, "cardFront [UITexture]"));
        Assert.DoesNotContain("cardBack", output);
        Assert.Contains("objGetRecently [UILabel] text=\"2\"", output);
        Assert.Contains("get_enabled returned False", output);
    }

    [Fact]
    public void TheAwardBoxButtonOpensTheBoxOnlyOnceTheCaughtCardHasLanded()
    {
        string output = Harness.Play("wait 3; tap MeteorTest/headCollider; wait 0.5; click btn_awardBox; wait 0.1; show; wait 2; "
            + "click btn_awardBox; wait 2; show");
        string[] shows = output.Split("[CMD] show");
        // The click while the card flies is refused; only the second one posts the card and opens the box.
        Assert.Contains("Texture_meteorCard_0 [UITexture CardMove_ins]", shows[1]);
        Assert.DoesNotContain("TreasureBoxPanel [", shows[1]);
        int second = output.LastIndexOf("[CMD] click btn_awardBox");
        Assert.DoesNotContain("\"num\":1}", output.Substring(0, second));
        Assert.Contains("\"num\":1}", output.Substring(second));
        Assert.Equal(1, Harness.Count(shows[2], "itemName [GetRecentlyItem"));
    }

    [Fact]
    public void ClickingAFaceDownCardFlipsItLowersTheBadgeAndReusedCellsStayFaceDown()
    {
        string[] shows = Harness.Play(Open + "click GameObject/itemName#2; wait 2; show; click btnMyAward; wait 1; click btnGetRecently; wait 1; show",
            data: Harness.Caught(5)).Split("[CMD] show");
        Assert.Contains("doOpenCardById request ok", shows[0]);
        Assert.Contains("objGetRecently [UILabel] text=\"4\"", shows[1]);
        Assert.Matches("itemName \\[GetRecentlyItem UIEventListener\\]\\s+cardFront \\[UITexture\\] texture=none\\s+GameObject\\s+"
            + "itemName \\[GetRecentlyItem UIEventListener\\]\\s+cardBack \\[UITexture\\] texture=\\s+txtDesc \\[UILabel\\] text=\"[^\"]+\"", shows[1]);
        // The second card turned over and the others stay face down, also when the tab lays the grid out again on reused cells.
        foreach (string show in shows.Skip(1))
        {
            Assert.Equal(1, Harness.Count(show, "cardBack ["));
            Assert.Equal(4, Harness.Count(show, "cardFront ["));
        }
    }

    [Fact]
    public void OpenedPrizeCardShowsPictureCardThenPrizeViewAndItsPictures()
    {
        string data = OpenedCard(1);
        string output = Harness.Play(Open + "click GameObject/itemName#2; wait 3; show; click btnNext; wait 2; click openImgBtn; wait 2; show", data: data);
        Assert.Contains("goodsName [UILabel] text=\"电影票\"", output);
        Assert.Contains("typeTag [UISprite] sprite=prize_tag", output);
        Assert.Matches("descriptionInfo \\[UILabel\\] text=\"\\d{4}年\\d\\d月\\d\\d日前有效\"", output);
        Assert.Contains("prizeNameLabel [UILabel] text=\"电影票\"", output);
        Assert.Contains("prizeDescLabel [UILabel] text=\"一张卡即可兑换电影票一张。\"", output);
        Assert.Contains("prizeProvidCompanyNameLabel [UILabel] text=\"星宝文化传媒有限公司\"", output);
        // A recent card's page asks no exchange ways and keeps their section hidden.
        Assert.DoesNotContain("exchangeMode", output);
        Assert.Matches("surplusTimeLabel \\[UILabel\\] text=\"\\d+天\\d+时\\d+分\\d+秒\"", output);
        // The pictures: one cell each, loaded over HTTP and cached under temporaryCachePath.
        Assert.Equal(2, Harness.Count(output, "PictureItem(Clone)"));
        Assert.True(File.Exists(Path.Combine(data, "cache", "Asset", "Image", "prize3-1.png")));
        Assert.True(File.Exists(Path.Combine(data, "cache", "Asset", "Image", "prize3-2.png")));
    }

    [Fact]
    public void APrizeCardOrItsPrizeViewShownAgainKeepsItsClockAtOneSecondASecond()
    {
        // Frames keep to the wall clock, so the card's second tap gets through the click throttle and the waits are real seconds.
        string output = Harness.Play(Open + "click GameObject/itemName#2; wait 1.5; click GameObject/itemName#2; wait 8; click btnNext; wait 0.5; show; "
            + "click btnNext; wait 0.5; show; wait 5; show", "--module MainSceneModule --time real", OpenedCard(1));
        string asked = output.Substring(0, output.IndexOf("[CMD] click btnNext"));
        long left = Seconds(asked, "expireTime") - Seconds(asked, "serverTime");
        // The prize view opens 8.5 s after the card's last answer, and its countdown then goes down one a second.
        Assert.InRange(left - Countdown(output, 1), 7, 13);
        Assert.InRange(Countdown(output, 2) - Countdown(output, 3), 4, 6);
    }

    /// <summary>The last date of that name in the server's answers, in seconds.</summary>
    static long Seconds(string output, string name)
    {
        string date = Regex.Matches(output, "\"" + name + "\":\"([^\"]+)\"").Last().Groups[1].Value;
        return DateTime.ParseExact(date, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture).Ticks / TimeSpan.TicksPerSecond;
    }

    /// <summary>The prize view's countdown on the n-th screen shown, in seconds.</summary>
    static long Countdown(string output, int n)
    {
        Match m = Regex.Match(Harness.Screen(output, n), "surplusTimeLabel \\[UILabel\\] text=\"(\\d+)天(\\d+)时(\\d+)分(\\d+)秒\"");
        Assert.True(m.Success, output);
        return ((long.Parse(m.Groups[1].Value) * 24 + long.Parse(m.Groups[2].Value)) * 60 + long.Parse(m.Groups[3].Value)) * 60 + long.Parse(m.Groups[4].Value);
    }

    [Fact]
    public void OpenedAdCardShowsAdDetailsReportsAndOpensContactLinks()
    {
        string output = Harness.Play(Open + "click GameObject/itemName#2; wait 3; click btnNext; wait 2; click btnReport; wait 1; "
            + "click btnWebAddress; click btnEmail; show", data: OpenedCard(3));
        Assert.Contains("typeTag [UISprite] sprite=ad_tag", output);
        Assert.Contains("txtGoodsName [UILabel] text=\"星宝果汁 新品上市\"", output);
        Assert.Contains("txtGoodsDetails [UILabel] text=\"清爽果汁，买一送一。\"", output);
        Assert.Contains("btnPhoneNo [UIButton UILabel UIEventListener] button text=\"020-88886666-801\"", output);
        Assert.Contains("POST_doReportPrize OK", output);
        Assert.Contains("btnReport [UIButton UIEventListener UISprite] button sprite=report_down_btn", output);
        Assert.Contains("[Android] com.unity3d.player.UnityPlayer.currentActivity.openURL(http://127.0.0.1/starbaby)", output);
        Assert.Contains("openEmail(, , service@starbaby.example", output);
    }

    [Fact]
    public void ClaimedPrizeIsListedUnderMyPrizesAndShowsItsCodeRecordsAndExchangeWays()
    {
        string data = OpenedCard(1);
        string claim = Harness.Play(Open + "click GameObject/itemName#2; wait 3; click btnNext; wait 2; click receiveAwardBtn; wait 1; "
            + "input inputName 张三; input inputPhone 13800138000; input inputAddress 广州市天河区星河路2号; input inputEmail zs@example.com; "
            + "click AwardPanel/btnConfirm; wait 1; click ConfirmAwardPanel/btnConfirm; wait 3", data: data);
        Assert.Contains("领取成功", claim);
        string output = Harness.Play(Open + "click btnMyAward; wait 2; show; click myPrizePanel/GameObject/itemName; wait 3; click btnNext; wait 2; "
            + "click realTimeBtn; click exchangeModeBtn; show", data: data);
        Assert.Contains("getRecentPrizeList request ok", output);
        Assert.Matches("itemName \\[MyAwardItem UIEventListener\\]\\s+imgAward \\[UITexture\\] texture=\\s+imgflare \\[UISprite\\] sprite=none\\s+txtDesc \\[UILabel\\] text=\"电影票\"", output);
        Assert.Contains("getEcWay", output);
        Assert.Matches("prizeCodeLabel \\[UILabel\\] text=\"[0-9a-f]{32}\"", output);
        Assert.Contains("nameLabel [UILabel] text=\"张三\"", output);
        Assert.Matches("dateTimeLabel \\[UILabel\\] text=\"\\d{4}-\\d\\d-\\d\\d \\d\\d:\\d\\d:\\d\\d\"", output);
        Assert.Contains("ContentLabel [UILabel] text=\"gift@starbaby.example\"", output);
    }

    [Fact]
    public void MapListsTagsAndTheChosenTagGoesOutWithTheNextCard()
    {
        string output = Harness.Play("wait 0.2; call MainSceneView.onClickMapBtn; wait 1; show; click n3; wait 1; call DragRecognizer.get_enabled; "
            + "call MainSceneView.Respond_btnAwardBox; wait 2; click GameObject/itemName; wait 2; show", data: Harness.Caught(1));
        Assert.Matches("InfoContainer [^\\n]*\\s+n0 [^\\n]*\\s+Label [^\\n]*\\s+mask [^\\n]*\\s+n1 [^\\n]* button\\s+Label [^\\n]*text=\"生活好物\"", output);
        Assert.Contains("text=\"数码电子\"", output);
        Assert.Contains("text=\"美食饮品\"", output);
        Assert.Contains("\"tagId\":3}", output);
        Assert.Contains("txtDesc [UILabel] text=\"星宝果汁 新品上市\"", output);
        // Closing the map undoes what opening it did: camera drag is back on.
        Assert.Contains("get_enabled returned True", output);
    }

    [Fact]
    public void MapReopensWithTheChosenTagHighlightedAndAllGoodsClearsIt()
    {
        string output = Harness.Play("wait 0.2; call MainSceneView.onClickMapBtn; wait 1; click n3; wait 1; call MainSceneView.onClickMapBtn; wait 1; show; "
            + "click n0; wait 1; call MainSceneView.Respond_btnAwardBox; wait 2; click GameObject/itemName; wait 2", data: Harness.Caught(1));
        // Only the chosen tag's cell shows its highlight mask; the all-goods cell n0 sends tag 0.
        Assert.Matches("n0 [^\\n]* button\\s+Label [^\\n]*\\s+n1 ", output);
        Assert.Matches("n3 [^\\n]* button\\s+Label [^\\n]*text=\"美食饮品\"\\s+mask ", output);
        Assert.Contains("\"tagId\":0}", output);
        Assert.DoesNotContain("[ERROR]", output);
    }

    [Fact]
    public void LeavingTheBoxRestoresTheSceneAndTheBoxOpensAgain()
    {
        string output = Harness.Play(Open + "click btnExit; wait 1; call DragRecognizer.get_enabled; show; call MainSceneView.Respond_btnAwardBox; wait 2; show",
            data: Harness.Caught(1));
        int exit = output.IndexOf("[CMD] click btnExit"), reopen = output.IndexOf("[CMD] call MainSceneView.Respond_btnAwardBox", exit);
        Assert.Contains("get_enabled returned True", output);
        Assert.DoesNotContain("TreasureBoxPanel [", output.Substring(exit, reopen - exit));
        Assert.Equal(1, Harness.Count(output.Substring(reopen), "itemName [GetRecentlyItem"));
        Assert.Contains("objGetRecently [UILabel] text=\"1\"", output.Substring(reopen));
    }
}

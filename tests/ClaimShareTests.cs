// Claiming a prize (GetAwardPanel -> ConfirmAwardPanel -> SuccessPanel) and sharing it (SharePanel over the
// ShareSDK stand-in -> doSharePrizeInfo), played from an opened prize card as a player reaches it.
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

[Collection("server")]
public class ClaimShareTests
{
    readonly Server server;

    public ClaimShareTests(Server server)
    {
        this.server = server;
    }

    /// <summary>A fresh player whose one caught card, opened under the tag "生活好物", is the cinema ticket (a whole
    /// 1/1 chip). The card click that views it comes in the next run: the game's click throttle is one accepted card
    /// click a second of real time.</summary>
    static string PlayerWithOpenedPrize()
    {
        string data = Harness.NewDataFolder();
        Harness.Play("wait 3; call StarBabyControl.ShowAutoFetchStarOverPlane 1; click UB_sure; "
            + "call MainSceneView.onClickMapBtn; wait 1; click n1; wait 1; call MainSceneView.Respond_btnAwardBox; wait 2; "
            + "click itemName; wait 2", data: data);
        return data;
    }

    /// <summary>Opens the first face-down card of the player in `data` under the map's tag (1: the cinema ticket, 4: the KTV
    /// voucher, 5: the limited figure, one in stock; each a whole 1/1 prize).</summary>
    static void OpenUnderTag(string data, int tag)
    {
        Harness.Play("wait 0.2; call MainSceneView.onClickMapBtn; wait 1; click n" + tag + "; wait 1; call MainSceneView.Respond_btnAwardBox; wait 2; "
            + "click GameObject/itemName; wait 2", data: data);
    }

    const string OpenPrize = "wait 3; call MainSceneView.Respond_btnAwardBox; wait 2; click itemName; wait 3; click btnNext; wait 2; ";
    const string FillForm = "input inputName 张三; input inputAddress 广州市天河区星河路2号; input inputEmail zhangsan@example.com; ";

    [Fact]
    public void ClaimChecksTheFormThenSubmitsAndListsThePrizeInMyPrizes()
    {
        string data = PlayerWithOpenedPrize();
        string output = Harness.Play(OpenPrize + "click receiveAwardBtn; wait 1; " + FillForm
            + "click AwardPanel/btnConfirm; wait 1; show; "
            + "input inputPhone 13812345678; click AwardPanel/btnConfirm; wait 1; show; "
            + "click ConfirmAwardPanel/btnConfirm; wait 1; show; wait 3; show", data: data);

        string checkedForm = Harness.Screen(output, 1), confirm = Harness.Screen(output, 2), success = Harness.Screen(output, 3), after = Harness.Screen(output, 4);
        Assert.Contains("labelPhoneTips", checkedForm);
        Assert.DoesNotContain("ConfirmAwardPanel", checkedForm);
        Assert.DoesNotContain("labelNameTips", checkedForm);
        Assert.Contains("ConfirmAwardPanel [ConfirmAwardPanel", confirm);
        Assert.Contains("SuccessPanel [SuccessPanel", success);
        // The success popup closes after its wait and tears the claim flow down; the box is on my prizes.
        Assert.DoesNotContain("SuccessPanel", after);
        Assert.DoesNotContain("AwardPanel", after);
        Assert.DoesNotContain("PrizeBeforePanel", after);
        Assert.Contains("MyAwardItem", after);
        Assert.Contains("txtDesc [UILabel] text=\"电影票\"", after);
        string appId = Regex.Match(output, "\"customerId\":(\\d+)").Groups[1].Value;
        string[] claims = server.Output.Split('\n').Where(l => l.Contains("doUpdatePrizeInfo") && l.Contains("\"customerId\":" + appId + "}")).ToArray();
        Assert.Single(claims);
        Assert.Contains("\"contact\":\"张三\",\"mobile\":\"13812345678\"", claims[0]);
        Assert.Contains("\"code\":\"1001\"", claims[0]);
        Assert.DoesNotContain("[ERROR]", output);
    }

    [Fact]
    public void ClaimingAgainKeepsTheFormValuesAndTheServersRefusalLeavesOnlyMyPrizes()
    {
        string data = PlayerWithOpenedPrize();
        // A share gives another fragment of the ticket, so after the first claim it is still whole.
        string first = Harness.Play(OpenPrize + "click ShareBtn; wait 1; click Item_QQ; wait 1; click BG_back_btn; "
            + "click receiveAwardBtn; wait 1; " + FillForm + "input inputPhone 020-88886666; click AwardPanel/btnConfirm; wait 1; "
            + "click ConfirmAwardPanel/btnConfirm; wait 4", data: data);
        Assert.Contains("\"code\":\"1001\"", first);

        string second = Harness.Play(OpenPrize + "click receiveAwardBtn; wait 1; show; click btnNotice; wait 1; show; click btnLeft; "
            + "click AwardPanel/btnCancel; wait 1; show; click receiveAwardBtn; wait 1; click AwardPanel/btnConfirm; wait 1; "
            + "click ConfirmAwardPanel/btnConfirm; wait 1; show", data: data);
        string form = Harness.Screen(second, 1), notice = Harness.Screen(second, 2), cancelled = Harness.Screen(second, 3), refused = Harness.Screen(second, 4);
        Assert.Contains("inputPhone [UIInput] input=\"020-88886666\"", form);
        Assert.Contains("inputName [UIInput] input=\"张三\"", form);
        Assert.Contains("NoticePanel [NoticePanel", notice);
        Assert.DoesNotContain("AwardPanel", cancelled);
        Assert.Contains("PrizeBeforePanel", cancelled);
        // 1005 (this prize is claimed already): every claim panel closes and the box shows my prizes.
        Assert.Contains("\"code\":\"1005\"", second);
        Assert.DoesNotContain("AwardPanel", refused);
        Assert.DoesNotContain("SuccessPanel", refused);
        Assert.DoesNotContain("PrizeBeforePanel", refused);
        Assert.Contains("MyAwardItem", refused);
        Assert.DoesNotContain("[ERROR]", first + second);
    }

    [Fact]
    public void ASecondPrizeIsClaimedInTheSameRun()
    {
        string data = Harness.Caught(2);
        OpenUnderTag(data, 1);
        OpenUnderTag(data, 4);
        // Two card clicks in one run: the frames keep to the wall clock so the game's one-click-a-second throttle lets both through.
        string submit = "click AwardPanel/btnConfirm; wait 0.5; click ConfirmAwardPanel/btnConfirm; wait 2.5; ";
        string output = Harness.Play("wait 0.2; call MainSceneView.Respond_btnAwardBox; wait 1.5; click GameObject/itemName; wait 1; click btnNext; wait 0.5; "
            + "click receiveAwardBtn; wait 0.5; " + FillForm + "input inputPhone 13812345678; " + submit + "show; click btnGetRecently; wait 0.5; "
            + "click GameObject/itemName#2; wait 1; click btnNext; wait 0.5; click receiveAwardBtn; wait 0.5; " + submit + "show", "--module MainSceneModule --time real", data);

        string first = Harness.Screen(output, 1), second = Harness.Screen(output, 2);
        Assert.Equal(1, Harness.Count(first, "MyAwardItem"));
        Assert.Contains("txtDesc [UILabel] text=\"KTV欢唱券\"", first);
        // The second claim (the form keeps its values) goes the same way: both prizes stand in my prizes.
        Assert.DoesNotContain("AwardPanel", second);
        Assert.DoesNotContain("SuccessPanel", second);
        Assert.Equal(2, Harness.Count(second, "MyAwardItem"));
        Assert.Matches("txtDesc \\[UILabel\\] text=\"电影票\"[\\s\\S]*txtDesc \\[UILabel\\] text=\"KTV欢唱券\"", second);
        string appId = Harness.AppId(output).ToString();
        string[] claims = server.Output.Split('\n').Where(l => l.Contains("doUpdatePrizeInfo") && l.Contains("\"customerId\":" + appId + "}")).ToArray();
        Assert.Equal(2, claims.Length);
        Assert.Contains("\"prizeId\":6,", claims[0]);
        Assert.Contains("\"contact\":\"张三\",\"mobile\":\"13812345678\"", claims[1]);
        Assert.Contains("\"prizeId\":3,", claims[1]);
        Assert.All(claims, c => Assert.Contains("\"code\":\"1001\"", c));
        Assert.DoesNotContain("[ERROR]", output);
    }

    [Fact]
    public void ARefusedClaimShowsTheServersMessageWhoseTapGoesBackToTheRecentList()
    {
        // The limited figure has one in stock; another device (a data folder of its own) claims it first.
        string other = Harness.Caught(1), mine = Harness.Caught(1);
        OpenUnderTag(other, 5);
        OpenUnderTag(mine, 5);
        string claim = OpenPrize + "click receiveAwardBtn; wait 1; " + FillForm + "input inputPhone 13912345678; click AwardPanel/btnConfirm; wait 1; "
            + "click ConfirmAwardPanel/btnConfirm; wait 1; ";
        Assert.Contains("\"code\":\"1001\"", Harness.Play(claim, data: other));
        string output = Harness.Play(claim + "show; click backGroundBtn; wait 1; show", data: mine);

        string refused = Harness.Screen(output, 1), back = Harness.Screen(output, 2);
        Assert.Contains("\"code\":\"1002\",\"msg\":\"奖品已经领完了\"", output);
        Assert.Matches("TipsPanel \\[TipsPanel[^\\n]*\\s+LB_tipInfo \\[UILabel\\] text=\"奖品已经领完了\"", refused);
        Assert.DoesNotContain("SuccessPanel", refused);
        // The tap closes the tip and the claim dialogs and the box lists the recent cards again (asked anew).
        Assert.DoesNotContain("TipsPanel", back);
        Assert.DoesNotContain("AwardPanel", back);
        Assert.Contains("btnGetRecently [UIButton UIEventListener UISprite] button sprite=RecentlyObtain_select_1", back);
        Assert.Matches("itemName \\[GetRecentlyItem[^\\n]*\\s+[^\\n]*\\s+txtDesc \\[UILabel\\] text=\"星宝限量公仔\"", back);
        Assert.Contains("getHasOpenedCards", output.Substring(output.IndexOf("[CMD] click backGroundBtn")));
        Assert.DoesNotContain("[ERROR]", output);
    }

    [Fact]
    public void SharesAreCountedUntilTheDailyLimitWhoseTextShows()
    {
        string data = PlayerWithOpenedPrize();
        string output = Harness.Play(OpenPrize + "click ShareBtn; wait 1; click Item_WeChat; wait 1; show; click DetermineBtn; wait 1; "
            + "click Item_Friends; wait 1; click DetermineBtn; wait 1; click Item_weibo; wait 1; click DetermineBtn; wait 1; "
            + "click Item_QQZone; wait 1; show; click GotoAwardBoxBtn; wait 1; show", data: data);

        string shared = Harness.Screen(output, 1), limited = Harness.Screen(output, 2), toBox = Harness.Screen(output, 3);
        Assert.Contains("ConfirmShareSuccess [ShareSuccessfulPanel", shared);
        Assert.Contains("PopupText [UILabel] text=\"\"", shared);
        Assert.DoesNotContain("ConfirmShareFailure", shared);
        // "go to box" closes the share, prize and picture panels over the refreshed recent list.
        Assert.DoesNotContain("SharePanel", toBox);
        Assert.DoesNotContain("PrizeBeforePanel", toBox);
        Assert.Contains("GetRecentlyItem", toBox);
        Assert.Contains("PopupText [UILabel] text=\"今天的赠送次数已经用完咯\"", limited);
        string appId = Regex.Match(output, "\"appId\":(\\d+),\"sharePrizeId\"").Groups[1].Value;
        string[] shares = server.Output.Split('\n').Where(l => l.Contains("doSharePrizeInfo (encrypted) {\"appId\":" + appId + ",")).ToArray();
        Assert.Equal(4, shares.Length);
        Assert.Contains("\"shareChannel\":1}", shares[0]);
        Assert.Contains("\"shareCount\":3", shares[2]);
        Assert.Contains("\"code\":\"1201\"", shares[3]);
        Assert.DoesNotContain("[ERROR]", output);
    }

    [Fact]
    public void AFailedShareShowsTheFailurePopupWhichClosesByItselfAndSendsNothing()
    {
        string data = PlayerWithOpenedPrize();
        string output = Harness.Play(OpenPrize + "click ShareBtn; wait 1; click Item_WeChat; wait 0.5; show; wait 2; show; "
            + "click Item_QQ; wait 0.5; click PopupBtn; wait 0.2; show", "--module MainSceneModule --share fail", data);

        Assert.Contains("ConfirmShareFailure [ShareFailurePanel", Harness.Screen(output, 1));
        Assert.DoesNotContain("ConfirmShareSuccess", Harness.Screen(output, 1));
        Assert.DoesNotContain("ConfirmShareFailure", Harness.Screen(output, 2));
        Assert.Contains("SharePanel [SharePanel", Harness.Screen(output, 2));
        Assert.DoesNotContain("ConfirmShareFailure", Harness.Screen(output, 3));
        Assert.DoesNotContain("doSharePrizeInfo", output);
        Assert.DoesNotContain("[ERROR]", output);
    }
}

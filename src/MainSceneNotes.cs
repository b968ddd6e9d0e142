/*
 * Defines the string names of main-scene notifications. MainSceneMediator subscribes to and
 * switches on the panel SHOW, HIDE and UPDATE names, and a further group of Request-prefixed names
 * follows. PureMVC matches observers by the string value, not by the constant's name.
 */
using UnityEngine;

public class MainSceneNotes
{
    /// <summary>
    /// Most values equal their constant names. Changing a value changes which observers receive the
    /// notification, because senders and MainSceneMediator both match on the value.
    /// </summary>
    public const string SHOW_PANELUI_GETAWARD = "SHOW_PANELUI_GETAWARD";
    public const string HIDE_PANELUI_GETAWARD = "HIDE_PANELUI_GETAWARD";
    public const string UPDATE_PANELUI_GETAWARD = "UPDATE_PANELUI_GETAWARD";

    public const string SHOW_TREASURE_BOX_PANEL = "SHOW_TREASURE_BOX_PANEL";
    public const string HIDE_TREASURE_BOX_PANEL = "HIDE_TREASURE_BOX_PANEL";
    public const string UPDATE_TREASURE_BOX_PANEL = "UPDATE_TREASURE_BOX_PANEL";

    public const string SHOW_ADVERTISEMENT_PANEL = "SHOW_ADVERTISEMENT_PANEL";
    public const string HIDE_ADVERTISEMENT_PANEL = "HIDE_ADVERTISEMENT_PANEL";
    public const string UPDATE_ADVERTISEMENT_PANEL = "UPDATE_ADVERTISEMENT_PANEL";

    public const string SHOW_CONFIRM_AWARD_PANEL = "SHOW_CONFIRM_AWARD_PANEL";
    public const string HIDE_CONFIRM_AWARD_PANEL = "HIDE_CONFIRM_AWARD_PANEL";

    public const string SHOW_SUCCESS_PANEL = "SHOW_SUCCESS_PANEL";
    public const string HIDE_SUCCESS_PANEL = "HIDE_SUCCESS_PANEL";
    public const string SHOW_AWARD_SUCCESS_PANEL = "SHOW_AWARD_SUCCESS_PANEL";
    public const string HIDE_AWARD_SUCCESS_PANEL = "HIDE_AWARD_SUCCESS_PANEL";
    public const string UPDATE_AWARD_SUCCESS_PANEL = "UPDATE_AWARD_SUCCESS_PANEL";

    public const string SHOW_GETAWARD_PANEL = "SHOW_GETAWARD_PANEL";
    public const string HIDE_GETAWARD_PANEL = "HIDE_GETAWARD_PANEL";

    public const string SHOW_NOTICE_PANEL = "SHOW_NOTICE_PANEL";
    public const string HIDE_NOTICE_PANEL = "HIDE_NOTICE_PANEL";

    /// <summary>
    /// This name has a case in the mediator's switch but is not in its interest list.
    /// </summary>
    public const string SHOW_TIPS_PANEL = "SHOW_TIPS_PANEL";

    /// <summary>
    /// The value differs from the constant name. Code that uses this constant routes correctly, but
    /// anything that compares against a literal string must use the value, not the name.
    /// </summary>
    public const string SHOW_AWARD_RECENT_PANEL = "SHOW_AWARD_PANEL";

    public const string SHOW_PRIZE_BEFORE_PANEL = "SHOW_PRIZE_BEFORE_PANEL";
    public const string HIDE_PRIZE_BEFORE_PANEL = "HIDE_PRIZE_BEFORE_PANEL";
    public const string UPDATE_PRIZE_BEFORE_PANEL = "UPDATE_PRIZE_BEFORE_PANEL";

    public const string SHOW_PICTURE_PANEL = "SHOW_PICTURE_PANEL";
    public const string HIDE_PICTURE_PANEL = "HIDE_PICTURE_PANEL";

    public const string SHOW_AD_PICTURE_PANEL = "SHOW_AD_PICTURE_PANEL";
    public const string HIDE_AD_PICTURE_PANEL = "HIDE_AD_PICTURE_PANEL";
    public const string UPDATE_AD_PICTURE_PANEL = "UPDATE_AD_PICTURE_PANEL";

    public const string SHOW_UPDATAVERSION_PANEL = "SHOW_UPDATAVERSION_PANEL";
    public const string HIDE_UPDATAVERSION_PANEL = "HIDE_UPDATAVERSION_PANEL";

    /// <summary>
    /// Both are composite names: the mediator's handlers for them close several cached panels in
    /// one step instead of one panel.
    /// </summary>
    public const string HIDE_ALL_UI_PANEL = "HIDE_ALL_UI_PANEL";
    public const string SHOW_JUST_ONLY_AWARD_PANEL = "SHOW_JUST_ONLY_AWARD_PANEL";

    public const string SHOW_MAP_INFO_PANEL = "SHOW_MAP_INFO_PANEL";
    public const string HIDE_MAP_INFO_PANEL = "HIDE_MAP_INFO_PANEL";

    public const string SHOW_SHARE_PANEL = "SHOW_SHARE_PANEL";
    /// <summary>
    /// Both the name and the value contain a double underscore, so senders must use this exact
    /// constant for the share panel's hide case to match.
    /// </summary>
    public const string HIDE__SHARE_PANEL = "HIDE__SHARE_PANEL";

    public const string SHOW_SHARE_SUCCESSFUL_PANEL = "SHOW_SHARE_SUCCESSFUL_PANEL";
    public const string HIDE_SHARE_SUCCESSFUL_PANEL = "HIDE_SHARE_SUCCESSFUL_PANEL";

    public const string SHOW_SHARE_FAILURE_PANEL = "SHOW_SHARE_FAILURE_PANEL";
    public const string HIDE_SHARE_FAILURE_PANEL = "HIDE_SHARE_FAILURE_PANEL";

    public const string REFRESH_RECENTLY_AWARD_PANEL = "REFRESH_RECENTLY_AWARD_PANEL";
    /// <summary>
    /// Neither name opens a panel of its own. The mediator uses one to set popup text on the
    /// share-success panel and the other to close the share panels and refresh the treasure box.
    /// </summary>
    public const string SHARE_NUMBER_MAX = "SHARE_NUMBER_MAX";
    public const string SHARE_GOTO_AWARD_PANEL = "SHARE_GOTO_AWARD_PANEL";

    /// <summary>
    /// None of the Request names are in the mediator's interest list, so sending them does not
    /// reach MainSceneMediator.
    /// </summary>
    public const string Request_meteorExpressionParams = "Request_meteorExpressionParams";
    /// <summary>
    /// The value differs from the constant name, so anything matching on the string must use the
    /// value.
    /// </summary>
    public const string Request_getRecentCardsByNum = "Request_getCustCardsByNum";
    public const string Request_getRecentCardsList = "Request_getRecentCardsList";
    public const string Request_doOpenCardById = "Request_doOpenCardById";
    public const string Request_getPrizeList = "Request_getPrizeList";
    public const string Request_getPrizeFragmentCountByCondtion = "Request_getPrizeFragmentCountByCondtion";
    public const string Request_getAccInfoById = "Request_getAccInfoById";
    public const string Request_getEcWay = "Request_getEcWay";
    public const string Request_getExchangeRecord = "Request_getExchangeRecord";
    public const string Request_doUpdatePrizeInfo = "Request_doUpdatePrizeInfo";
    public const string Request_getRecentPrizeList = "Request_getRecentPrizeList";
    public const string Request_doLoginRecord = "Request_doLoginRecord";
    public const string Request_doLogoutRecord = "Request_doLogoutRecord";
    public const string Request_getHasOpenedCards = "Request_getHasOpenedCards";
    public const string Request_getDeviceId = "Request_getDeviceId";
    public const string Request_doReportPrize = "Request_doReportPrize";

    public const string Request_getPrizeTag= "Request_getPrizeTag";

    /// <summary>
    /// Uses a different prefix from the Request group, and its value equals its name. Values used
    /// as case labels in the mediator's switch must stay distinct, because C# rejects duplicate
    /// case labels at compile time.
    /// </summary>
    public const string ReqGetShareSuccessAwardDate = "ReqGetShareSuccessAwardDate";
}

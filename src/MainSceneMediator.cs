/*
 * Routes main-scene PureMVC notifications to UI panels. Each SHOW name opens a panel through
 * PanelUIManager only when its field is empty and caches the panel component in that field. HIDE
 * names close the cached panel, and some of them also clear the field so the next SHOW builds a
 * new one. UPDATE names refresh a panel only when it is cached. Composite names close or reset a
 * group of cached panels at once and then call Resources.UnloadUnusedAssets. The constructor binds
 * to the current MainSceneScene and its MainSceneView, whose meteor state and award-box button the
 * map and treasure-box handlers toggle.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using ZALMERIOEngine;

public class MainSceneMediator : Mediator
{
    /// <summary>
    /// Hides the base Mediator name. It is passed to base(NAME) and used by MainSceneModule to
    /// remove this mediator, so both must keep this same value.
    /// </summary>
    public new static string NAME = "MainSceneMediator";

    /// <summary>
    /// Set once in the constructor from Scene.Instance and used only there to reach the view.
    /// </summary>
    private MainSceneScene _scene;
    /// <summary>
    /// Taken from the MainSceneView component on the scene's birthPos object. GetComponent returns
    /// null when that object has no such component, and every use below checks it for null first.
    /// </summary>
    private MainSceneView _UI;

    /// <summary>
    /// Each panel field caches the component returned by ShowUIPanel. A non-null value makes its
    /// SHOW case skip creating another panel, and only some HIDE cases reset the field to null.
    /// </summary>
    private TreasureBoxPanelNew _treasureBoxPanelNew;//个人中心信息界面
    private AdvertisementPanel _advertisementPanel;//活动公告界面
    private ConfirmAwardPanel _confirmAwardPanel;//领取展示界面
    private SuccessPanel _successPanel;//兑换成功界面
    private GetAwardPanel _getAwardPanel;//领取奖品方式界面
    private NoticePanel _noticePanel;//兑换提示界面
    private TipsPanel _tipsPanel;//获得抽奖机会界面
    private PrizeBeforePanel _prizeBeforePanel;//获取奖品展示界面
    private PictrueShowPanel _pictureShowPanel;//图片展示界面
    private AdPictureShowPanel _adPictureShowPanel;//广告图片展示界面
    private UpdateVersionPanel _updateVersionPanel;//更新界面
    private MapPanel _mapInfoPanel;//游戏说明
    private SharePanel _sharePanel;
    private ShareSuccessfulPanel _shareSuccessfulPanel;
    private ShareFailurePanel _shareFailurePanel;

    /// <summary>
    /// Must run after the scene is loaded. It throws UnityException when Scene.Instance is null or
    /// is not a MainSceneScene, so registration in MainSceneModule fails at once instead of leaving
    /// _scene unset.
    /// </summary>
    public MainSceneMediator(object data) : base(NAME)
    {
        if (Scene.Instance == null)
        {
            throw new UnityException("App Error: Not exist Scene's instance.");
        }

        if (!(Scene.Instance is MainSceneScene))
        {
            throw new UnityException("App Error: Scene instance is not a MainSceneScene.");
        }

        // The is-check above guarantees that this as-cast yields a non-null scene.
        _scene = Scene.Instance as MainSceneScene;
        _UI = _scene.birthPos.gameObject.GetComponent<MainSceneView>();
    }


    /// <summary>
    /// Builds a new list on each call. PureMVC registers an observer for each returned name, and
    /// only those names are delivered to HandleNotification, so a case added to the switch also
    /// needs its name added here.
    /// </summary>
    public override IList<string> ListNotificationInterests()
    {
        List<string> list = new List<string>();
        list.Add(MainSceneNotes.SHOW_PANELUI_GETAWARD);
        list.Add(MainSceneNotes.HIDE_PANELUI_GETAWARD);
        list.Add(MainSceneNotes.UPDATE_PANELUI_GETAWARD);

        list.Add(MainSceneNotes.SHOW_TREASURE_BOX_PANEL);
        list.Add(MainSceneNotes.HIDE_TREASURE_BOX_PANEL);
        list.Add(MainSceneNotes.UPDATE_TREASURE_BOX_PANEL);

        list.Add(MainSceneNotes.SHOW_PRIZE_BEFORE_PANEL);
        list.Add(MainSceneNotes.HIDE_PRIZE_BEFORE_PANEL);
        list.Add(MainSceneNotes.UPDATE_PRIZE_BEFORE_PANEL);

        list.Add(MainSceneNotes.SHOW_ADVERTISEMENT_PANEL);
        list.Add(MainSceneNotes.HIDE_ADVERTISEMENT_PANEL);
        list.Add(MainSceneNotes.UPDATE_ADVERTISEMENT_PANEL);

        list.Add(MainSceneNotes.SHOW_CONFIRM_AWARD_PANEL);
        list.Add(MainSceneNotes.HIDE_CONFIRM_AWARD_PANEL);

        list.Add(MainSceneNotes.SHOW_SUCCESS_PANEL);
        list.Add(MainSceneNotes.HIDE_SUCCESS_PANEL);
        list.Add(MainSceneNotes.SHOW_AWARD_SUCCESS_PANEL);
        list.Add(MainSceneNotes.HIDE_AWARD_SUCCESS_PANEL);
        list.Add(MainSceneNotes.UPDATE_AWARD_SUCCESS_PANEL);

        list.Add(MainSceneNotes.SHOW_GETAWARD_PANEL);
        list.Add(MainSceneNotes.HIDE_GETAWARD_PANEL);

        list.Add(MainSceneNotes.SHOW_NOTICE_PANEL);
        list.Add(MainSceneNotes.HIDE_NOTICE_PANEL);

        list.Add(MainSceneNotes.SHOW_AWARD_RECENT_PANEL);

        list.Add(MainSceneNotes.SHOW_PICTURE_PANEL);
        list.Add(MainSceneNotes.HIDE_PICTURE_PANEL);

        list.Add(MainSceneNotes.SHOW_AD_PICTURE_PANEL);
        list.Add(MainSceneNotes.HIDE_AD_PICTURE_PANEL);
        list.Add(MainSceneNotes.UPDATE_AD_PICTURE_PANEL);

        list.Add(MainSceneNotes.SHOW_UPDATAVERSION_PANEL);
        list.Add(MainSceneNotes.HIDE_UPDATAVERSION_PANEL);

        list.Add(MainSceneNotes.SHOW_JUST_ONLY_AWARD_PANEL);
        list.Add(MainSceneNotes.HIDE_ALL_UI_PANEL);

        list.Add(MainSceneNotes.SHOW_MAP_INFO_PANEL);
        list.Add(MainSceneNotes.HIDE_MAP_INFO_PANEL);

        list.Add(MainSceneNotes.SHOW_SHARE_PANEL);
        list.Add(MainSceneNotes.HIDE__SHARE_PANEL);
        list.Add(MainSceneNotes.SHOW_SHARE_SUCCESSFUL_PANEL);
        list.Add(MainSceneNotes.HIDE_SHARE_SUCCESSFUL_PANEL);
        list.Add(MainSceneNotes.SHOW_SHARE_FAILURE_PANEL);
        list.Add(MainSceneNotes.HIDE_SHARE_FAILURE_PANEL);
        list.Add(MainSceneNotes.REFRESH_RECENTLY_AWARD_PANEL);
        list.Add(MainSceneNotes.SHARE_NUMBER_MAX);
        list.Add(MainSceneNotes.SHARE_GOTO_AWARD_PANEL);

        return list;
    }


    /// <summary>
    /// Dispatches on notification.Name. Because each case reads the cached panel fields, a HIDE or
    /// UPDATE acts only if the matching SHOW ran earlier and its field was not cleared since.
    /// Unmatched names fall to default and do nothing.
    /// </summary>
    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            // Opening the map panel stops the meteor, marks the view as showing UI and hides the
            // award-box button. HIDE_MAP_INFO_PANEL undoes all three, so these two cases must be
            // kept in step.
            case MainSceneNotes.SHOW_MAP_INFO_PANEL:
                if (_mapInfoPanel == null)
                {
                    // ShowUIPanel opens the panel named by its ResConfig key, and the MapPanel
                    // component on it is cached for the hide case.
                    _mapInfoPanel = PanelUIManager.instance.ShowUIPanel(ResConfig.UIPanel_mapInfoPanel).GetComponent<MapPanel>();
                }
                if (_UI != null)
                {
                    _UI.StopMeteor();
                    _UI.isInUIShow = true;
                    _UI.btn_awardBox.gameObject.SetActive(false);
                }
                break;
            case MainSceneNotes.HIDE_MAP_INFO_PANEL:
                if (_mapInfoPanel != null)
                {
                    _mapInfoPanel.CloseSelf();
                    _mapInfoPanel = null;
                }
                if (_UI != null)
                {
                    // Unlike the treasure-box hide, this path also calls OutTheTreasureChest
                    // before restarting the meteor with ReStartMeteor(true).
                    _UI.OutTheTreasureChest();
                    _UI.ReStartMeteor(true);
                    _UI.isInUIShow = false;
                    _UI.btn_awardBox.gameObject.SetActive(true);
                }
                break;
            // Makes the same view changes as SHOW_MAP_INFO_PANEL, so opening either panel pauses
            // the meteor and hides the award-box button.
            case MainSceneNotes.SHOW_TREASURE_BOX_PANEL:
                if (_treasureBoxPanelNew == null)
                {
                    _treasureBoxPanelNew = PanelUIManager.instance.ShowUIPanel(ResConfig.UIPanel_treasureBoxPanel).GetComponent<TreasureBoxPanelNew>();
                }
                if (_UI != null)
                {
                    _UI.StopMeteor();
                    _UI.isInUIShow = true;
                    _UI.btn_awardBox.gameObject.SetActive(false);
                }
                break;
            case MainSceneNotes.HIDE_TREASURE_BOX_PANEL:
                if (_treasureBoxPanelNew != null)
                {
                    // CloseSelf runs first and UpdateTreasureBoxPanel second, on the same
                    // reference, before the field is cleared. A later SHOW then creates a new
                    // panel.
                    _treasureBoxPanelNew.CloseSelf();
                    _treasureBoxPanelNew.UpdateTreasureBoxPanel();
                    _treasureBoxPanelNew = null;
                }
                if (_UI != null)
                {
                    _UI.ReStartMeteor(true);
                    _UI.isInUIShow = false;
                    _UI.btn_awardBox.gameObject.SetActive(true);
                }
                break;
            // Refreshes only a cached panel. Before any SHOW, or after HIDE has cleared the field,
            // this notification is ignored.
            case MainSceneNotes.UPDATE_TREASURE_BOX_PANEL:
                if (_treasureBoxPanelNew != null)
                {
                    _treasureBoxPanelNew.UpdatePanel();
                }
                break;
            // A cached panel is reused, but InitData runs on every SHOW, so each notification's
            // body replaces the data shown. The body must be a PrizePanelTransferData; any other
            // type throws InvalidCastException at the cast.
            case MainSceneNotes.SHOW_PRIZE_BEFORE_PANEL:
                if (_prizeBeforePanel == null)
                {
                    _prizeBeforePanel =
                        PanelUIManager.instance.ShowUIPanel(ResConfig.GUI_PrizeBeforePanel).GetComponent<PrizeBeforePanel>();
                }
                _prizeBeforePanel.InitData((PrizePanelTransferData)notification.Body);
                break;
            case MainSceneNotes.HIDE_PRIZE_BEFORE_PANEL:
                if (_prizeBeforePanel != null)
                {
                    _prizeBeforePanel.CloseSelf();
                }
                break;
            case MainSceneNotes.UPDATE_PRIZE_BEFORE_PANEL:
                if (_prizeBeforePanel != null)
                {
                    _prizeBeforePanel.updatePanel((PrizePanelTransferData)notification.Body);
                }
                break;
            // InitPanel runs on every SHOW, including when the panel is already cached, so
            // repeated notifications re-initialise one panel rather than stacking new ones.
            case MainSceneNotes.SHOW_ADVERTISEMENT_PANEL:
                if (_advertisementPanel == null)
                {
                    _advertisementPanel =
                        PanelUIManager.instance.ShowUIPanel(ResConfig.GUI_AdvertisementPanel).GetComponent
                            <AdvertisementPanel>();
                }
                _advertisementPanel.InitPanel();
                break;
            case MainSceneNotes.UPDATE_ADVERTISEMENT_PANEL:
                if (_advertisementPanel != null)
                {
                    _advertisementPanel.UpdateAdvertisementPanel();
                }
                break;
            case MainSceneNotes.HIDE_ADVERTISEMENT_PANEL:
                if (_advertisementPanel != null)
                {
                    _advertisementPanel.CloseSelf();
                    _advertisementPanel = null;
                }
                break;
            // The body must be a PicturePanelTransferData, and it is handed to InitPanel on every
            // SHOW.
            case MainSceneNotes.SHOW_AD_PICTURE_PANEL:
                if (_adPictureShowPanel == null)
                {
                    _adPictureShowPanel =
                        PanelUIManager.instance.ShowUIPanel(ResConfig.GUI_AdPictureShowPanel).GetComponent
                            <AdPictureShowPanel>();
                }
                _adPictureShowPanel.InitPanel((PicturePanelTransferData)notification.Body);
                break;
            case MainSceneNotes.HIDE_AD_PICTURE_PANEL:
                if (_adPictureShowPanel != null)
                {
                    _adPictureShowPanel.CloseSelf();
                    _adPictureShowPanel = null;
                }
                break;
            case MainSceneNotes.UPDATE_AD_PICTURE_PANEL:
                if (_adPictureShowPanel != null)
                {
                    _adPictureShowPanel.UpdatePanel();
                }
                break;
            // The body must be a WWWTool.VersionUpdateData. Its updateFlag is cast to VersionType,
            // and downloadUrl and cancelAction are passed through unchanged.
            case MainSceneNotes.SHOW_UPDATAVERSION_PANEL:
                if (_updateVersionPanel == null)
                {
                    _updateVersionPanel =
                        PanelUIManager.instance.ShowUIPanel(ResConfig.GUI_UpdateVersionPanel).GetComponent<UpdateVersionPanel>();
                }
                var versionData = (Game.Common.tools.WWWTool.VersionUpdateData)notification.Body;
                _updateVersionPanel.InitPanel(versionData.downloadUrl, (Managers.ModuleData.JsonParserClass.VersionType)versionData.updateFlag, versionData.cancelAction);
                break;
            case MainSceneNotes.HIDE_UPDATAVERSION_PANEL:
                if (_updateVersionPanel != null){
                    _updateVersionPanel.CloseSelf();
                    _updateVersionPanel = null;
                }
                break;
            // Opens the panel without data; this notification's body is not read.
            case MainSceneNotes.SHOW_CONFIRM_AWARD_PANEL:
                if (_confirmAwardPanel == null)
                {
                    _confirmAwardPanel =
                        PanelUIManager.instance.ShowUIPanel(ResConfig.GUI_ConfirmAwardPanel).GetComponent<ConfirmAwardPanel>();
                }
                break;
            case MainSceneNotes.HIDE_CONFIRM_AWARD_PANEL:
                if (_confirmAwardPanel != null)
                {
                    _confirmAwardPanel.CloseSelf();
                }
                break;
            case MainSceneNotes.SHOW_SUCCESS_PANEL:
                if (_successPanel == null)
                {
                    _successPanel =
                        PanelUIManager.instance.ShowUIPanel(ResConfig.GUI_SuccessPanel).GetComponent<SuccessPanel>();
                }
                break;
            // Besides closing the success panel, this unwinds the award flow. The confirm and
            // get-award panels are closed through their onClickBtnCancel handlers rather than
            // CloseSelf, the prize and ad-picture panels are closed, and the treasure box gets
            // onClickBtnMyPrize. Each step runs only for a panel that is still cached.
            case MainSceneNotes.HIDE_SUCCESS_PANEL:
                if (_successPanel != null)
                {
                    _successPanel.CloseSelf();
                }
                if (_confirmAwardPanel != null)
                {
                    _confirmAwardPanel.onClickBtnCancel();
                }
                if (_getAwardPanel != null)
                {
                    _getAwardPanel.onClickBtnCancel();
                }
                if (_prizeBeforePanel != null)
                {
                    _prizeBeforePanel.CloseSelf();
                }
                if (_treasureBoxPanelNew != null)
                {
                    _treasureBoxPanelNew.onClickBtnMyPrize();
                }
                if (_adPictureShowPanel != null)
                {
                    _adPictureShowPanel.CloseSelf();
                }
                // Runs after the panels are closed so the assets they held can be released. Unity
                // frees only assets that are no longer referenced.
                Resources.UnloadUnusedAssets();
                break;
            // Unwinds the success, confirm and get-award panels in the same way as
            // HIDE_SUCCESS_PANEL. It leaves the prize and ad-picture panels open, and it calls
            // onClickBtnGetRecently(null) on the treasure box instead of onClickBtnMyPrize.
            case MainSceneNotes.SHOW_AWARD_RECENT_PANEL:
                if (_successPanel != null)
                {
                    _successPanel.CloseSelf();
                }
                if (_confirmAwardPanel != null)
                {
                    _confirmAwardPanel.onClickBtnCancel();
                }
                if (_getAwardPanel != null)
                {
                    _getAwardPanel.onClickBtnCancel();
                }
                if (_treasureBoxPanelNew != null)
                {
                    _treasureBoxPanelNew.onClickBtnGetRecently(null);
                }
                Resources.UnloadUnusedAssets();
                break;
            case MainSceneNotes.SHOW_GETAWARD_PANEL:
                if (_getAwardPanel == null)
                {
                    _getAwardPanel =
                        PanelUIManager.instance.ShowUIPanel(ResConfig.GUI_GetAwardPanel).GetComponent<GetAwardPanel>();
                }
                break;
            case MainSceneNotes.HIDE_GETAWARD_PANEL:
                if (_getAwardPanel != null)
                {
                    _getAwardPanel.CloseSelf();
                }
                break;
            // The notice field is cleared on hide, so a SHOW after HIDE_NOTICE_PANEL creates a new
            // panel.
            case MainSceneNotes.SHOW_NOTICE_PANEL:
                if (_noticePanel == null)
                {
                    _noticePanel = PanelUIManager.instance.ShowUIPanel(ResConfig.GUI_NoticePanel).GetComponent<NoticePanel>();
                }
                break;
            case MainSceneNotes.HIDE_NOTICE_PANEL:
                if (_noticePanel != null)
                {
                    _noticePanel.CloseSelf();
                    _noticePanel = null;
                }
                break;
            case MainSceneNotes.SHOW_TIPS_PANEL:
                if (_tipsPanel == null)
                {
                    _tipsPanel = PanelUIManager.instance.ShowUIPanel(ResConfig.GUI_TipsPanel).GetComponent<TipsPanel>();
                }
                break;
            // The body must be a string array. updatePanel receives it on every SHOW, whether or
            // not the panel was cached.
            case MainSceneNotes.SHOW_PICTURE_PANEL:
                if (_pictureShowPanel == null)
                {
                    _pictureShowPanel =
                        PanelUIManager.instance.ShowUIPanel(ResConfig.GUI_PictureShowPanel).GetComponent<PictrueShowPanel>();
                }
                _pictureShowPanel.updatePanel((string[])notification.Body);
                break;
            case MainSceneNotes.HIDE_PICTURE_PANEL:
                if (_pictureShowPanel != null)
                {
                    _pictureShowPanel.CloseSelf();
                    _pictureShowPanel = null;
                }
                break;
            // Closes the cached confirm, get-award, notice, prize and both picture panels, then
            // calls onClickBtnMyPrize on the treasure box. The success, advertisement,
            // update-version, map and share panels are left as they are.
            case MainSceneNotes.SHOW_JUST_ONLY_AWARD_PANEL:
                if (_confirmAwardPanel != null)
                {
                    _confirmAwardPanel.onClickBtnCancel();
                }
                if (_getAwardPanel != null)
                {
                    _getAwardPanel.onClickBtnCancel();
                }
                if (_noticePanel != null)
                {
                    _noticePanel.CloseSelf();
                }
                if (_prizeBeforePanel != null)
                {
                    _prizeBeforePanel.CloseSelf();
                }
                if (_pictureShowPanel != null)
                {
                    _pictureShowPanel.CloseSelf();
                }
                if (_adPictureShowPanel != null)
                {
                    _adPictureShowPanel.CloseSelf();
                }
                if (_treasureBoxPanelNew != null)
                {
                    _treasureBoxPanelNew.onClickBtnMyPrize();
                }
                Resources.UnloadUnusedAssets();
                break;
            // Closes every cached panel of the award, picture, advertisement and update flows and
            // calls onClickBtnExit(null) on the treasure box. The map, tips and share panels are
            // not touched.
            case MainSceneNotes.HIDE_ALL_UI_PANEL:
                if (_advertisementPanel != null)
                {
                    _advertisementPanel.CloseSelf();
                }

                if (_confirmAwardPanel != null)
                {
                    _confirmAwardPanel.onClickBtnCancel();
                }

                if (_successPanel != null)
                {
                    _successPanel.CloseSelf();
                }

                if (_getAwardPanel != null)
                {
                    _getAwardPanel.onClickBtnCancel();
                }

                if (_noticePanel != null)
                {
                    _noticePanel.CloseSelf();
                }

                if (_prizeBeforePanel != null)
                {
                    _prizeBeforePanel.CloseSelf();
                }

                if (_pictureShowPanel != null)
                {
                    _pictureShowPanel.CloseSelf();
                }

                if (_adPictureShowPanel != null)
                {
                    _adPictureShowPanel.CloseSelf();
                }

                if (_updateVersionPanel != null)
                {
                    _updateVersionPanel.CloseSelf();
                }

                if (_treasureBoxPanelNew != null)
                {
                    _treasureBoxPanelNew.onClickBtnExit(null);
                }
                Resources.UnloadUnusedAssets();
                break;
            // There is no cache check here. Every notification calls ShowUIPanel, and the field
            // keeps only the latest panel, which the hide case and SHARE_GOTO_AWARD_PANEL close.
            case MainSceneNotes.SHOW_SHARE_PANEL:
                _sharePanel = PanelUIManager.instance.ShowUIPanel(ResConfig.GUI_SharePanel).GetComponent<SharePanel>();
                break;
            case MainSceneNotes.HIDE__SHARE_PANEL:
                if (_sharePanel != null)
                {
                    _sharePanel.CloseSelf();
                }
                break;
            // Also created on every notification. SHARE_NUMBER_MAX writes its popup text and
            // SHARE_GOTO_AWARD_PANEL closes it.
            case MainSceneNotes.SHOW_SHARE_SUCCESSFUL_PANEL:
                _shareSuccessfulPanel = PanelUIManager.instance.ShowUIPanel(ResConfig.GUI_ShareSuccessPanel).GetComponent<ShareSuccessfulPanel>();
                break;
            case MainSceneNotes.HIDE_SHARE_SUCCESSFUL_PANEL:
                if (_shareSuccessfulPanel != null)
                {
                    _shareSuccessfulPanel.CloseSelf();
                }
                break;
            case MainSceneNotes.SHOW_SHARE_FAILURE_PANEL:
                _shareFailurePanel = PanelUIManager.instance.ShowUIPanel(ResConfig.GUI_ShareFailurePanel).GetComponent<ShareFailurePanel>();
                break;
            case MainSceneNotes.HIDE_SHARE_FAILURE_PANEL:
                if (_shareFailurePanel != null)
                {
                    _shareFailurePanel.CloseSelf();
                }
                break;
            // Calls onClickBtnGetRecently(null) on a cached treasure box, the same call
            // SHOW_AWARD_RECENT_PANEL and SHARE_GOTO_AWARD_PANEL make, without closing any other
            // panel.
            case MainSceneNotes.REFRESH_RECENTLY_AWARD_PANEL:
                if (_treasureBoxPanelNew != null)
                {
                    _treasureBoxPanelNew.onClickBtnGetRecently(null);
                }
                break;
            // Takes effect only while a share-success panel is cached. The text is a fixed Chinese
            // message and is not built from the notification body.
            case MainSceneNotes.SHARE_NUMBER_MAX:
                if (_shareSuccessfulPanel != null)
                {
                    _shareSuccessfulPanel.SetPopupText("今天的赠送次数已经用完咯");
                }
                break;
            // Refreshes the treasure box first, then closes the share-success, share, prize,
            // ad-picture and advertisement panels. Only the last two fields are cleared here, so
            // their next SHOW creates new panels.
            case MainSceneNotes.SHARE_GOTO_AWARD_PANEL:
                if (_treasureBoxPanelNew != null)
                {
                    _treasureBoxPanelNew.onClickBtnGetRecently(null);
                }
                if (_shareSuccessfulPanel != null)
                {
                    _shareSuccessfulPanel.CloseSelf();
                }
                if (_sharePanel != null)
                {
                    _sharePanel.CloseSelf();
                }
                if (_prizeBeforePanel != null)
                {
                    _prizeBeforePanel.CloseSelf();
                }
                if (_adPictureShowPanel != null)
                {
                    _adPictureShowPanel.CloseSelf();
                    _adPictureShowPanel = null;
                }
                if (_advertisementPanel != null)
                {
                    _advertisementPanel.CloseSelf();
                    _advertisementPanel = null;
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Nothing to set up, because the constructor has already resolved the scene and view before
    /// the facade registers this mediator.
    /// </summary>
    public override void OnRegister()
    {
    }

    public override void OnRemove()
    {

    }

    static private Dictionary<string, int> ft;
}

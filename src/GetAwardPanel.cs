/*
 * Collects a prize winner's contact details (name, phone, address, email), checks them, saves them
 * in PlayerPrefs and puts them on the main-scene proxy before asking for the confirmation panel.
 * On init the three button handlers are hooked, saved values are reloaded and checked, and then
 * tips for still-empty fields are hidden. Confirm runs the check first; only when all four fields
 * pass does it save the values, build a new AwardMsgUp on the proxy and send
 * SHOW_CONFIRM_AWARD_PANEL. Cancel and notice only send notifications, and the handlers are
 * removed again on destroy.
 */
using UnityEngine;
using JZWLEngine.Utilities;
using JsonFx.Json;
using Managers.ModuleData.JsonParserClass;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Assets.Scripts.Net.Protocol;
using Assets.Scripts.Net.Commands;
using System.Text;

public class GetAwardPanel : PanelUI_Base
{

    public UIButton btnConfirm;
    public UIButton btnCancel;
    public UIButton btnNotice;

    public UIInput inputName;
    public UIInput inputPhone;
    public UIInput inputAddress;
    public UIInput inputEmail;

    public UILabel labelNameTips;
    public UILabel labelPhoneTips;
    public UILabel labelAddressTips;
    public UILabel labelEmailTips;

    /// <summary>
    /// Looked up from the PureMVC facade on every access; the `as` cast yields null if the
    /// registered object is not a MainSceneProxy.
    /// </summary>
    public MainSceneProxy proxy
    {
        get { return Facade.Instance.RetrieveProxy(MainSceneProxy.NAME) as MainSceneProxy; }
    }

    protected override void _Init()
    {
        UIEventListener.Get(btnConfirm.gameObject).onClick += onClickBtnConfirm;
        UIEventListener.Get(btnCancel.gameObject).onClick += onClickBtnCancel;
        UIEventListener.Get(btnNotice.gameObject).onClick += onClickBtnNotice;

        // Order matters: this reload ends in satisfyConstraint, which shows a tip for every
        // failing field, including empty ones; refreshAllTips then hides the tips of empty fields,
        // so a blank form opens without error tips and only saved but invalid values stay flagged.
        ReadLocalInformation();
        refreshAllTips();
    }

    private void refreshAllTips()
    {
        refreshInput(inputName, labelNameTips);
        refreshInput(inputPhone, labelPhoneTips);
        refreshInput(inputAddress, labelAddressTips);
        refreshInput(inputEmail, labelEmailTips);
    }

    /// <summary>
    /// Only ever hides a tip, and only when its field is empty; it never shows one.
    /// </summary>
    private void refreshInput(UIInput input, UILabel label)
    {
        if (input != null && input.value == string.Empty && label != null)
        {
            setGameActive(label.gameObject, false);
        }
    }

    /// <summary>
    /// Each call replaces the proxy's AwardMsgUp with a fresh object. Name and address go through
    /// GlobalUtil.subString with limits 15 and 50, while phone and email are copied as typed.
    /// prizeId needs MainSceneDataManager's curLookupPrizeData to be set.
    /// </summary>
    private void setProxyValue()
    {
        if (proxy.awardMsgUp != null)
        {
            proxy.awardMsgUp = new AwardMsgUp();
        }

        proxy.awardMsgUp = new AwardMsgUp();
        proxy.awardMsgUp.contact = GlobalUtil.subString(inputName.value, 15, string.Empty);
        proxy.awardMsgUp.mobile = inputPhone.value;
        proxy.awardMsgUp.address = GlobalUtil.subString(inputAddress.value, 50, string.Empty);
        proxy.awardMsgUp.email = inputEmail.value;
        proxy.awardMsgUp.prizeId = MainSceneDataManager.instance.curLookupPrizeData.prizeInfo.prizeID;
    }

    private void setGameActive(GameObject gameObject, bool visible)
    {
        if (gameObject == null)
        {
            return;
        }

        gameObject.SetActive(visible);
    }

    /// <summary>
    /// 校验用户录入输入的信息
    /// </summary>
    private bool satisfyConstraint()
    {
        // The four fields are checked one after another without stopping early, so every tip label
        // is updated on each call. A null input leaves its flag false, which makes the whole
        // result false.
        bool isNameRight = false;
        if (inputName != null)
        {
            if (inputName.value != string.Empty)
            {
                isNameRight = true;
            }

            setGameActive(labelNameTips.gameObject, !isNameRight);
        }

        bool isPhoneRight = false;
        if (inputPhone != null)
        {
            if (inputPhone != null)
            {
                // A phone number passes if either IsTelephone or IsHandset accepts it.
                if (SatifyHelp.getInstance().IsTelephone(inputPhone.value) || SatifyHelp.getInstance().IsHandset(inputPhone.value))
                {
                    isPhoneRight = true;
                }
            }

            setGameActive(labelPhoneTips.gameObject, !isPhoneRight);
        }

        bool isAddressRight = false;
        if (inputAddress != null)
        {
            if (inputAddress.value != string.Empty)
            {
                isAddressRight = true;
            }

            setGameActive(labelAddressTips.gameObject, !isAddressRight);
        }

        bool isEmailRight = false;
        if (inputEmail != null)
        {
            // This field is checked with IsEmail: an address such as name@host.com passes.
            if (SatifyHelp.getInstance().IsEmail(inputEmail.value))
            {
                isEmailRight = true;
            }

            setGameActive(labelEmailTips.gameObject, !isEmailRight);
        }

        if (isNameRight && isPhoneRight && isAddressRight && isEmailRight)
        {
            return true;
        }

        return false;

    }

    /// <summary>
    /// When the check fails, nothing is saved and no panel is shown. Values reach PlayerPrefs only
    /// after they pass, so the next opening reloads the last valid set.
    /// </summary>
    private void onClickBtnConfirm(GameObject go)
    {
        // 验证信息的合法性
        if (!satisfyConstraint())
        {
            return;
        }

        WrittenLocalInformation();

        // 显示确认地址面板
        setProxyValue();

        Facade.Instance.SendNotification(MainSceneNotes.SHOW_CONFIRM_AWARD_PANEL);
    }

    /// <summary>
    /// A non-string argument leaves prizeCode as it was, but the notification is still sent.
    /// proxy.awardMsgUp must already exist, as it does after setProxyValue.
    /// </summary>
    private void doPrizeFragmentExchangeCallback(object obj)
    {
        if (obj is string)
        {

            proxy.awardMsgUp.prizeCode = obj as string;
        }
        Facade.Instance.SendNotification(MainSceneNotes.SHOW_CONFIRM_AWARD_PANEL);
    }

    /// <summary>
    /// for 取消按钮 领取兑奖完成面板调用
    /// </summary>
    public void onClickBtnCancel()
    {
        // The public overload reuses the click handler, so both paths send the same hide
        // notification.
        onClickBtnCancel(btnCancel.gameObject);
    }

    private void onClickBtnCancel(GameObject go)
    {
        // Sent by a literal name, so it must match the observer's name exactly.
        Facade.Instance.SendNotification("HIDE_GETAWARD_PANEL");
    }

    private void onClickBtnNotice(GameObject go)
    {
        Facade.Instance.SendNotification(MainSceneNotes.SHOW_NOTICE_PANEL);
    }

    /// <summary>
    /// Removes the same three handlers that _Init added.
    /// </summary>
    protected override void _OnDestory()
    {
        UIEventListener.Get(btnConfirm.gameObject).onClick -= onClickBtnConfirm;
        UIEventListener.Get(btnCancel.gameObject).onClick -= onClickBtnCancel;
        UIEventListener.Get(btnNotice.gameObject).onClick -= onClickBtnNotice;
    }

    /// <summary>
    /// Each field is restored only if its key exists, so fields never saved keep their current
    /// value.
    /// </summary>
    private void ReadLocalInformation()
    {
        if (PlayerPrefs.HasKey("GetAwardPanel_inputName"))
        {
            inputName.value = PlayerPrefs.GetString("GetAwardPanel_inputName");
        }

        if (PlayerPrefs.HasKey("GetAwardPanel_inputPhone"))
        {
            inputPhone.value = PlayerPrefs.GetString("GetAwardPanel_inputPhone");
        }

        if (PlayerPrefs.HasKey("GetAwardPanel_inputAddress"))
        {
            inputAddress.value = PlayerPrefs.GetString("GetAwardPanel_inputAddress");
        }

        if (PlayerPrefs.HasKey("GetAwardPanel_inputEmail"))
        {
            inputEmail.value = PlayerPrefs.GetString("GetAwardPanel_inputEmail");
        }

        satisfyConstraint();
    }

    /// <summary>
    /// Stores the raw field values, before setProxyValue clips name and address, so saved text may
    /// be longer than what is sent.
    /// </summary>
    private void WrittenLocalInformation()
    {
        PlayerPrefs.SetString("GetAwardPanel_inputName", inputName.value);
        PlayerPrefs.SetString("GetAwardPanel_inputPhone", inputPhone.value);
        PlayerPrefs.SetString("GetAwardPanel_inputAddress", inputAddress.value);
        PlayerPrefs.SetString("GetAwardPanel_inputEmail", inputEmail.value);
    }

    public void CloseSelf()
    {
        // Closes the panel through the base class, using this panel's selfKeyName.
        call_back_closeSelf(selfKeyName);
    }

}

/*
 * Shows the wakan upgrade panel: the requirements, costs and stat rewards of the next level, read
 * from WakanDataManager, and a button that sends a WAKAN_ReQ_upgrade notification to WakanCommand.
 * SelfStart subscribes to the WAKAN_UpgradeLV_Result event before the first refresh, and result
 * code 0 refreshes the labels and the button. sw_allowReqUpgrade keeps a second request from going
 * out until a result comes back. The back button returns to the talk panel via WakanView.
 */
using UnityEngine;

using PureMVC.Patterns;
using PureMVC.Interfaces;

public class PanelCon_upgrade : MonoBehaviour
{
    public UILabel cur_wakanLV;
    public UILabel cur_wakanValue;

    public UILabel nextLV_wakanLV;
    public UILabel nextLV_wakanValue;
    public UILabel nextLV_coinValue;
    public UILabel nextLV_playerLV;

    public UILabel nextLVCost_wakanValue;
    public UILabel nextLVCost_coin;

    public UILabel nextLVAware_hp;
    public UILabel nextLVAware_mp;
    public UILabel nextLVAware_pd_min;
    public UILabel nextLVAware_pd_max;
    public UILabel nextLVAware_md_min;
    public UILabel nextLVAware_md_max;

    public UIButton Btn_ReqUpgradeLV;

    private WakanView scir_WakanView;
    private bool sw_allowReqUpgrade = true;
    public void SelfStart()
    {
        // The listener is registered here, before WakanView hides this panel right after
        // SelfStart.
        ZALMERIOEngine.Managers.EventManager.instance.AddEventListener(ZALMERIOEngine.Managers.EventManager.instance, 
                                                                            "WAKAN_UpgradeLV_Result", 
                                                                            ProcessUpgradeLVGetResult);

        scir_WakanView = transform.parent.parent.GetComponent<WakanView>();
        FlushCurPanelShowInfos();
        CheckUpgradeBtnState();
    }

    private void ProcessUpgradeLVGetResult(params object[] args)
    {
        // args[0] is a byte: 0 rechecks the button, reopens requests and redraws the labels; 1
        // only reopens requests; any other value leaves requests blocked.
        if ((byte)args[0] == 0)
        {
            CheckUpgradeBtnState();
            sw_allowReqUpgrade = true;
            FlushCurPanelShowInfos();
        }
        else if ((byte)args[0] == 1)
        {
            sw_allowReqUpgrade = true;
        }
    }

    //检查button状态
    private void CheckUpgradeBtnState()
    {
        // The button is enabled exactly when IsAllowPlayerUpgradeWakanLV returns true.
        if (WakanDataManager.instance.IsAllowPlayerUpgradeWakanLV())
        {
            Btn_ReqUpgradeLV.isEnabled = true;
        }
        else
        {
            Btn_ReqUpgradeLV.isEnabled = false;
        }
    }

    /// <summary>
    /// Each requirement or cost that WakanDataManager reports as -1 shows a fixed message string
    /// instead of a number. The six reward labels are always shown as numbers, with hp and mp taken
    /// from their _max fields.
    /// </summary>
    public void FlushCurPanelShowInfos(params object[] args)
    {
        //展示灵力等级
        if (WakanDataManager.instance.upLVCond_wakanLV != -1)
        {
            nextLV_wakanLV.text = WakanDataManager.instance.upLVCond_wakanLV.ToString();
        }
        else
        {
            nextLV_wakanLV.text = "已达最高灵力等级";
        }
        

        //展示所需玩家等级
        if (WakanDataManager.instance.upLVCond_playerLV != -1)
        {
            nextLV_playerLV.text = WakanDataManager.instance.upLVCond_playerLV.ToString();
        }
        else
        {
            nextLV_playerLV.text = "已达最高灵力等级";
        }

        //展示所需灵力值
        if (WakanDataManager.instance.upLVCond_wakanValue != -1)
        {
            nextLV_wakanValue.text = WakanDataManager.instance.upLVCond_wakanValue.ToString();
        }
        else
        {
            nextLV_wakanValue.text = "已达最高灵力等级";
        }

        //展示所需钱币
        if (WakanDataManager.instance.upLVCond_coins != -1)
        {
            nextLV_coinValue.text = WakanDataManager.instance.upLVCond_coins.ToString();
        }
        else
        {
            nextLV_coinValue.text = "已达最高灵力等级";
        }

        if (WakanDataManager.instance.nextLV_coinValue != -1)
        {
            nextLVCost_coin.text = WakanDataManager.instance.nextLV_coinValue.ToString();
        }
        else
        {
            nextLVCost_coin.text = "已达最高灵力等级";
        }
        if (WakanDataManager.instance.nextLV_wakanValue != -1)
        {
            nextLVCost_wakanValue.text = WakanDataManager.instance.nextLV_wakanValue.ToString();
        }
        else
        {
            nextLVCost_wakanValue.text = "已达最高灵力等级";
        }

        nextLVAware_hp.text = WakanDataManager.instance.nextLVAware_hp_max.ToString();
        nextLVAware_mp.text = WakanDataManager.instance.nextLVAware_mp_max.ToString();
        nextLVAware_pd_min.text = WakanDataManager.instance.nextLVAware_pd_min.ToString();
        nextLVAware_pd_max.text = WakanDataManager.instance.nextLVAware_pd_max.ToString();
        nextLVAware_md_min.text = WakanDataManager.instance.nextLVAware_md_min.ToString();
        nextLVAware_md_max.text = WakanDataManager.instance.nextLVAware_md_max.ToString();
    }

    public void BtnRes_back()
    {
        gameObject.SetActive(false);
        scir_WakanView.panel_talk.SetActive(true);
        scir_WakanView.FlushPannelInfo_talk();
    }

    public void BtnRes_upgradeLV()
    {
        if (sw_allowReqUpgrade)
        {
            // The flag is cleared before sending, so repeated clicks send only one request;
            // ProcessUpgradeLVGetResult sets it back.
            sw_allowReqUpgrade = false;
            // The action goes as the notification type, with no body.
            PureMVC.Patterns.Facade.Instance.SendNotification(WakanCommand.NAME, null, "WAKAN_ReQ_upgrade");
        }
    }
}

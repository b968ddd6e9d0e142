/*
 * Controls the wakan talk panel: it shows the next level's wakan value, and its level button swaps
 * to the upgrade panel through WakanView.
 */
using UnityEngine;

using PureMVC.Patterns;
using PureMVC.Interfaces;

public class PanelCon_talk : MonoBehaviour
{
    public UILabel cur_wakanLV;
    public UILabel cur_wakanValue;
    public UILabel nextLV_wakanValue;
    public UIButton btn_wakanLV;
    public UIButton btn_wakanDaily;

    private WakanView scir_WakanView;

    public void SelfStart()
    {
        // Needs WakanView two transform levels above this panel.
        scir_WakanView = transform.parent.parent.GetComponent<WakanView>();
        FlushCurPanelShowInfos();
    }

    /// <summary>
    /// A value of -1 from WakanDataManager stands for no next level, and a fixed message string
    /// replaces the number.
    /// </summary>
    public void FlushCurPanelShowInfos(params object[] args)
    {
        //展示下一级灵力值
        if (WakanDataManager.instance.nextLV_wakanValue != -1)
        {
            nextLV_wakanValue.text = WakanDataManager.instance.nextLV_wakanValue.ToString();
        }
        else
        {
            nextLV_wakanValue.text = "已达最高灵力等级";
        }
    }

    public void BtnRes_wakanLV()
    {
        gameObject.SetActive(false);
        scir_WakanView.panel_upgrade.SetActive(true);
        scir_WakanView.FlushPannelInfo_upgrade();
    }
}

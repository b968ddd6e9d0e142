/*
 * Fills one award-record row with two labels: the time text exactly as given, and the name after
 * it passes through GlobalUtil.subString with 3 and "***".
 */
using UnityEngine;
using dataTypeManager.dataStruct;
using PureMVC.Patterns;
using ZALMERIOEngine.Managers;
using PureMVC.Interfaces;
using Game.Common.tools.WWWTool;
using Managers.ModuleData.JsonParserClass;
using QTFramework;
using CinderellaTools;

public class AwardRecordItem : MonoBehaviour 
{
    private int _selfIndex = 0;
    public UILabel txtName;
    public UILabel txtTimes;

    public void SetItemData(string name, string time)
    {
        txtName.text = GlobalUtil.subString(name, 3, "***");
        txtTimes.text = time;
    }

}

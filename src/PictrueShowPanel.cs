/*
 * Fills a UIGrid with one picture item per image URL and sends HIDE_PICTURE_PANEL when the back
 * button is pressed.
 */
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using Assets.Scripts.Net.Protocol;
using Managers.ModuleData.JsonParserClass;

public class PictrueShowPanel : PanelUI_Base
{
    public UIGrid uiGrid;

    public UIButton btnBack;

    protected override void _Init()
    {

        UIEventListener.Get(btnBack.gameObject).onClick += onClickBtnBack;
    }

    protected override void _OnDestory()
    {
        UIEventListener.Get( btnBack.gameObject).onClick-= onClickBtnBack;
    }

    #region 响应触控事件

    private void onClickBtnBack(GameObject go)
    {
        Facade.Instance.SendNotification(MainSceneNotes.HIDE_PICTURE_PANEL);
    }


    #endregion


    public void updatePanel(string[] imgUrl)
    {
        AddPictureItem(imgUrl);
    }

    /// <summary>
    /// A null array is ignored and null or empty entries are skipped. Each call appends new items,
    /// and items from earlier calls stay in the grid.
    /// </summary>
    public void AddPictureItem(string[] texUrl)
    {
        if (texUrl == null)
        {
            return;
        }
        for (int i = 0; i < texUrl.Length;i++)
        {
            string tempUrl = texUrl[i];
            if (string.IsNullOrEmpty(tempUrl))
            {
                continue;
            }
            // Creates an item from the ResConfig.GUI_PictureItem prefab under the grid and
            // registers it with the grid.
            GameObject tempGo = NGUITools.AddChild(this.uiGrid.gameObject, Resources.Load(ResConfig.GUI_PictureItem) as GameObject);
            this.uiGrid.AddChild(tempGo.transform);
            // The prefab needs a child named "Texture" with a UITexture; loading the image into it
            // is left to ProtocolConvertAssistant.
            UITexture tempUITexture = tempGo.transform.FindChild("Texture").GetComponent<UITexture>();
            ProtocolConvertAssistant.instance.LoadImgFormSrc(tempUrl, tempUITexture);
        }
    
    
    
    }


    public void CloseSelf()
    {
        call_back_closeSelf(selfKeyName);
    }



}

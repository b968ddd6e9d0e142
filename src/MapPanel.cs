/*
 * Shows the prize tags as a scrollable list of clickable label items and records which tag the
 * user picks. _Init builds one label item per tag under mapContainer from a prefab, lays them out,
 * gives each a click handler and a drag-scroll hook, then highlights the stored selection. A click
 * moves the mask and white label to the clicked item, stores the tag id parsed from its name, and
 * hides the panel after 0.2 seconds. Layout runs again once on the first _Update after each
 * enable.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using JZWLEngine.Utilities;
using Managers.ModuleData.JsonParserClass;
using System.Collections.Generic;
using UnityEngine;

public class MapPanel : PanelUI_Base
{
    // 地图界面
    public GameObject mapContainer;

    public UIScrollView scrollView;

    public UIButton allGoodsBtn;

    public UIButton btnBack;

    /// <summary>
    /// Items returned by UITools.AddChildrenLabel; the button and drag-scroll setup both loop over
    /// this list.
    /// </summary>
    private List<GameObject> gos;

    /// <summary>
    /// Reset in _OnEnable so that _Update redoes the layout exactly once per enable.
    /// </summary>
    private bool isUpdateLayout = false;

    /// <summary>
    /// Mask and label of the highlighted item; onClickBtn uses them to clear the old highlight.
    /// </summary>
    private Transform mask;
    private UILabel label;
    private List<PrizeTag> prizeTagList;



    protected override void _Init()
    {
        gos = new List<GameObject>();

        gos = AddChildrenLabelTest();
        updateLayout();

        dynamicButtonTest();
        AttachDragScrollViewTest();

        // Must come after the items exist, because it finds the selected item by name.
        InitSetSelectItem();

        UIEventListener.Get(btnBack.gameObject).onClick += onClickBtnBack;
        UIEventListener.Get(allGoodsBtn.gameObject).onClick += onClickBtn;
    }

    protected override void _OnDestory()
    {
        UIEventListener.Get(btnBack.gameObject).onClick -= onClickBtnBack;
        UIEventListener.Get(allGoodsBtn.gameObject).onClick -= onClickBtn;
    }

    private List<GameObject> AddChildrenLabelTest()
    {
        prizeTagList = MainSceneDataManager.instance.prizeTag;
        GameObject item = Resources.Load("Prefabs/PanelUI/Item/LabelItem") as GameObject;

        return UITools.AddChildrenLabel(prizeTagList, this.mapContainer, item);
    }

    private void AdjustLocationTest()
    {
        UITools.AdjustLocation(gos, Vector3.zero);
    }
    private void dynamicButtonTest()
    {
        if (gos != null)
        {
            foreach (GameObject tempObj in gos)
            {
                UITools.CreateButoon(tempObj, onClickBtn);


            }
        }
    }


    private void InitSetSelectItem()
    {
        // A stored tag id that is no longer in prizeTagList falls back to 0, which is also the
        // value used when nothing is stored.
        if (MainSceneDataManager.instance.selectPrizeTag != 0)
        { 
            bool isIn=false;
            for (int i = 0; i < prizeTagList.Count; i++)
            {
                if (prizeTagList[i].id==MainSceneDataManager.instance.selectPrizeTag)
                {
                    isIn = true;
                    break;
                }
            }
            if (!isIn)
            {
                    MainSceneDataManager.instance.selectPrizeTag=0; 
            }
        }
      
        // Items are found by the path "Scroll View/InfoContainer/n" plus the id, so id 3 gives
        // "n3"; that child, with its "mask" and "Label", must exist.
        mask = base.transform.Find("Scroll View/InfoContainer/n" + MainSceneDataManager.instance.selectPrizeTag).transform.Find("mask");
        mask.gameObject.SetActive(true);
        label = base.transform.Find("Scroll View/InfoContainer/n" + MainSceneDataManager.instance.selectPrizeTag).transform.FindChild("Label").GetComponent<UILabel>();
        label.color = Color.white;

    }

    private void onClickBtn(GameObject target)
    {
        // Clears the previous highlight and sets its label back to a fixed non-white color.
        if (mask != null)
        {
            if (mask.gameObject.activeSelf)
            {
                mask.gameObject.SetActive(false);
                label.color = new Color(67f / 255, 120f / 255, 246f / 255);
            }
        }

        label = target.transform.Find("Label").GetComponent<UILabel>();
        mask = target.transform.Find("mask");
        if (mask != null)
        {
            mask.gameObject.SetActive(true);
            label.color = Color.white;

            if ((target.name != null) && (target.name.Length > 0))
            {
                // The item name without its first character is parsed as the id, so "n12" gives
                // 12; int.Parse throws if the rest is not a number.
                MainSceneDataManager.instance.selectPrizeTag = int.Parse(target.name.Substring(1));
            }
            
        }

        // Hiding is delayed 0.2 seconds by a coroutine, so the new highlight shows before the
        // panel closes.
        base.StartCoroutine(DelayCall.DoAfter(0.2f, new System.Action(delayHide)));


    }
    private void delayHide()
    {
        Facade.Instance.SendNotification(MainSceneNotes.HIDE_MAP_INFO_PANEL);
    }

    private void AttachDragScrollViewTest()
    {
        if (gos != null)
        {
            foreach (GameObject tempObj in gos)
            {
                UITools.AttachDragScrollView(tempObj, this.scrollView);
            }


        }
    }


    private void updateLayout()
    {
        if (mapContainer.GetComponent<ItemsUpdateLayout>() != null)
        {
            mapContainer.GetComponent<ItemsUpdateLayout>().UpdateLayout();
        }
    }

    /// <summary>
    /// Runs the layout on the first update after init or enable, in addition to the call in _Init.
    /// </summary>
    protected override void _Update()
    {
        if (!isUpdateLayout)
        {
            isUpdateLayout = true;
            updateLayout();
        }
    }

    protected override void _OnEnable()
    {
        this.isUpdateLayout = false;
    }

    #region 响应触控事件
    /// <summary>
    /// 地图     
    /// </summary>
    private void onClickBtnBack(GameObject go)
    {
        Facade.Instance.SendNotification(MainSceneNotes.HIDE_MAP_INFO_PANEL);
    }
    #endregion


    public void CloseSelf()
    {
        // Closes the panel through the base class, using this panel's selfKeyName.
        call_back_closeSelf(selfKeyName);
    }



}

/*
 * Shows one chapter of the dungeon sand table as buttons, button i standing for dungeon ID first+i
 * of that chapter. DungeonsView._Init calls SelfStart, which wires the buttons and hides those the
 * player cannot pick. A click hands the chosen dungeon to the view and opens its start panel.
 */
using UnityEngine;
using System.Collections.Generic;

using PureMVC.Patterns;
using PureMVC.Interfaces;
using NetAS;
using NetProtocol;
using Config;

public class DungeonMainLevel : MonoBehaviour
{
    /// <summary>
    /// buttons and labels are index-aligned: labels[i] gets the name of the dungeon that buttons[i]
    /// selects, so labels needs at least as many entries as buttons.
    /// </summary>
    public List<UIButton> buttons;
    public List<UILabel> labels;
    
    private int curChapterFirstLVDungeonID;

    private UISprite curActivedBtnArrow;

    private DungeonsView scir_DungeonsView;

    public void SelfStart()
    {
        scir_DungeonsView = transform.parent.parent.GetComponent<DungeonsView>();
        // Chapters are counted from 1 for the data manager, hence this panel's index + 1; this
        // needs DungeonsView two levels up the hierarchy.
        curChapterFirstLVDungeonID = DungeonDataManager.instance.GetCurChapterFirstDungeonID(System.Array.IndexOf(scir_DungeonsView.chapterSandPannels, this) + 1);

        InitCurLVPanel();
    }

    private void InitCurLVPanel()
    {
        // Example: with first ID 1001 and current dungeon 1003, button 2 is always shown, buttons
        // 0 and 1 only if passed, and the rest are hidden unless passed.
        for (int i = 0; i < buttons.Count; i++)
        {
            UIEventListener.Get(buttons[i].gameObject).onClick += ButtonOnClick;

            labels[i].text = DungeonDataManager.instance.GetDungeonName(curChapterFirstLVDungeonID + i);

            //不是当前可选择的最新关卡，并且也不是已经通过的关卡则隐藏
            if (curChapterFirstLVDungeonID + i != scir_DungeonsView.currentLVDungeonID)
            {
                if (!DungeonDataManager.instance.DungeonHasPassed(curChapterFirstLVDungeonID + i))
                {
                    //当不是当前可选择的副本，并且也是没有通过的不需要显示
                    buttons[i].gameObject.SetActive(false);
                    continue;
                }
                else
                {
                    //剩下的则需要显示
                    buttons[i].gameObject.SetActive(true);
                }
            }
            else
            {
                buttons[i].gameObject.SetActive(true);
            }
        }
    }

    private void ButtonOnClick(GameObject go)
    {
        // The clicked button's ArrowSp sprite is kept so that ReActiveCurBtn can enable it again
        // once the start panel closes.
        curActivedBtnArrow = go.transform.Find("ArrowSp").GetComponent<UISprite>();
        int index = buttons.IndexOf(go.GetComponent<UIButton>());
        scir_DungeonsView.dungeonsSelectedID = curChapterFirstLVDungeonID + index;
        scir_DungeonsView.dungeonsSelectedSceneName = DungeonDataManager.instance.GetDungeonName(curChapterFirstLVDungeonID + index);
        scir_DungeonsView.ReadyToChallegeLV();
    }

    public void ReActiveCurBtn()
    {
        // Works on the arrow saved by the last ButtonOnClick of this panel.
        curActivedBtnArrow.enabled = true;
    }
}

/*
 * Shared chapter list for the picture level index, which splits a category's pictures into
 * chapters of ten. Init stores the list and rebuilds one pooled button per chapter. It then
 * selects the chapter that holds the player's current progress by dispatching
 * SeePictureIndexLeftButton to its own Dispatch handler. Selecting a chapter highlights its button
 * and asks the right scroll view to show that chapter's levels. The instance is shared, so each
 * Init replaces the previous list and buttons.
 */
using System.Collections.Generic;
using Helper;
using UnityEngine;

public class SeePictureLeftScrollVIew : Singleton<SeePictureLeftScrollVIew>
{
    private Transform transform;
    private List<LeftButton> leftButtons = new List<LeftButton>();
    private Transform rightScrollView;
    private List<SeePicture> list;

    public void Init(Transform transform, List<SeePicture> list)
    {
        this.transform = transform;
        this.list = list;
        // The right scroll view is taken from the open SeePictureIndexWindow, so that window must
        // already be open and built.
        rightScrollView = ((SeePictureIndexWindow)ModuleManager.Instance.windowManager.GetWindow(WindowType.SeePictureIndexWindow)).rightScrollView;
        UpdateUI();
        // Removing before adding keeps exactly one handler however many times Init runs.
        ModuleManager.Instance.gameDataEvent.RemoveEventListener(EventId.SeePictureIndexLeftButton);
        ModuleManager.Instance.gameDataEvent.AddEventListener(EventId.SeePictureIndexLeftButton, Dispatch);
        ModuleManager.Instance.gameDataEvent.Dispatch(EventId.SeePictureIndexLeftButton);
    }


    private void UpdateUI()
    {
        GameObject item = transform.FindChildByName("Item").gameObject;
        Transform leftScrollViewContent = transform.FindChildByName("LeftScrollViewContent");
        int leftItemCount = 0;
        // Chapter count is the list size divided by ten, rounded up. For example, 25 pictures give
        // 2 + 1 = 3 chapters, and 30 give exactly 3.
        if (list.Count % 10 == 0)
        {
            leftItemCount = list.Count / 10;
        }
        else
        {
            leftItemCount = list.Count / 10 + 1;
        }
        // All pooled items and scripts under this key are reclaimed before new ones are created,
        // so the list holds only this category's chapters.
        ModuleManager.Instance.poolManager.CollectObjectByKey("PictureLeftScrollVIewItem");
        ModuleManager.Instance.componentsScriptsPoolManager.CollectObjectByKey("PictureLeftScrollVIewItem");
        leftButtons.Clear();
        for (int i = 0; i < leftItemCount; i++)
        {
            GameObject leftItemGO = ModuleManager.Instance.poolManager.CreateObject("PictureLeftScrollVIewItem", item, leftScrollViewContent);
            leftItemGO.SetActive(true);
            leftItemGO.transform.SetParent(leftScrollViewContent,false);
            LeftButton leftButton = ModuleManager.Instance.componentsScriptsPoolManager.CreateScripts<LeftButton>("PictureLeftScrollVIewItem");
            // Chapter labels are numbered from 1 while i starts at 0.
            leftButton.Init(leftItemGO.transform, string.Format("第 {0} 章",(i + 1)));
            leftButton.AddListener(()=> {
                SelectButton(leftButton);
            });
            leftButtons.Add(leftButton);
        }
        // The first chapter is selected by default, and Dispatch may move the selection right
        // after.
        SelectButton(leftButtons[0]);
    }

    private void SelectButton(LeftButton leftButton)
    {
        for (int i = 0; i < leftButtons.Count; i++)
        {
            if (leftButtons[i] == leftButton)
            {
                leftButtons[i].Select();
                int itemCount = 10;
                // Every chapter holds 10 levels except the last, which holds the remainder. With
                // 25 pictures the third chapter shows 25 % 10 = 5, and with 30 it shows a full 10.
                if (i == leftButtons.Count - 1)
                {
                    if (list.Count % 10 == 0)
                    {
                        itemCount = 10;

                    }
                    else
                    {
                        itemCount = list.Count % 10;
                    }
                }
                else
                {
                    itemCount = 10;
                }
                SeePictureRightScrollView.Instance.Select(rightScrollView, itemCount, i, list);

            }
            else
            {
                leftButtons[i].UnSelect();
            }
        }
    }

    

    /// <summary>
    /// Selects the chapter that contains the player's progress for the current SeePictureType. With
    /// level 12, finishCount is 2 and index is 12 / 10 + 1 = 2, so the second chapter is chosen.
    /// With level 20, finishCount is 0 and index is 2, so the second chapter is chosen too.
    /// </summary>
    private void Dispatch(string str)
    {
        int level = 1;
        if (Constants.SeePictureType == 1)
        {
            level = Constants.gameData.SeePictureType1BreakThroughCount;
        }
        else if (Constants.SeePictureType == 2)
        {
            level = Constants.gameData.SeePictureType2BreakThroughCount;
        }
        else if (Constants.SeePictureType == 3)
        {
            level = Constants.gameData.SeePictureType3BreakThroughCount;
        }
        int finishCount = level % 10;
        Print.Log(level);
        int index = 0;
        if (finishCount > 0)
        {
            index = level / 10 + 1;
        }
        else if (finishCount == 0)
        {
            index = level / 10;
        }
        Print.Log("index=" + index); 
        SelectButton(leftButtons[index -1]);
    }
}

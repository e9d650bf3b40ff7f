/*
 * Builds the level buttons for the chosen chapter from pooled items and sets up what each one
 * does. Each button gets its overall level number and the player's cleared count for the current
 * category. Clicking a level needs at least one power. It then reports the chapter and level,
 * opens the picture play window at that level, and closes the header. With no power, it opens the
 * power-shortage window instead.
 */
using System.Collections.Generic;
using Helper;
using UnityEngine;

/// <summary>
/// Shared level grid for the selected chapter; every Select rebuilds it.
/// </summary>
public class SeePictureRightScrollView : Singleton<SeePictureRightScrollView>
{
    private int itemCount = 0;
    private int index = 0;
    private GameObject itemPre;
    private Transform parentTran;
    private List<SeePicture> list;
    /// <summary>
    /// Called by the left scroll view on each chapter selection. It stores the chapter index and
    /// level count before finding the template and content parent under the given transform.
    /// </summary>
    public void Select( Transform transform, int itemCount, int index, List<SeePicture> list)
    {
        this.itemCount = itemCount;
        this.index = index;
        this.list = list;
        itemPre = transform.FindChildByName("Item").gameObject;
        parentTran = transform.FindChildByName("RightScrollVIewContent");
        UpdateUI();
    }

    private void UpdateUI()
    {
        // Pooled objects and scripts under this key are reclaimed first, so the grid shows only
        // the new chapter's levels.
        ModuleManager.Instance.poolManager.CollectObjectByKey("PictureRightScrollViewItem");
        ModuleManager.Instance.componentsScriptsPoolManager.CollectObjectByKey("PictureRightScrollViewItem");
        for (int i = 0; i < itemCount; i++)
        {
            GameObject item = ModuleManager.Instance.poolManager.CreateObject("PictureRightScrollViewItem", itemPre, parentTran);
            // Overall level number from the chapter index and position. For example, chapter index
            // 2 and i = 4 give 2 * 10 + 4 + 1 = 25.
            int itemLevel = index * 10 + i + 1;
            // Copied per iteration so each click handler keeps its own position within the
            // chapter.
            int itemIndex = i;
            IndexRightButtonCtrl indexRightButtonCtrl = ModuleManager.Instance.componentsScriptsPoolManager.CreateScripts<IndexRightButtonCtrl>("PictureRightScrollViewItem");
            // Stays 1 if SeePictureType is not 1, 2 or 3. It is passed with itemLevel so the
            // button can compare the level with progress.
            int breakThroughCount = 1;
            if (Constants.SeePictureType == 1)
            {
                breakThroughCount = Constants.gameData.SeePictureType1BreakThroughCount;
            }
            else if (Constants.SeePictureType == 2)
            {
                breakThroughCount = Constants.gameData.SeePictureType2BreakThroughCount;
            }
            else if (Constants.SeePictureType == 3)
            {
                breakThroughCount = Constants.gameData.SeePictureType3BreakThroughCount;
            }
            indexRightButtonCtrl.Init(itemLevel, breakThroughCount, item.transform, itemLevel.ToString());
            indexRightButtonCtrl.AddListener(() =>
            {
                // Only checks that power is above zero and does not spend any power here.
                if (Constants.gameData.power > 0)
                {
                    Dictionary<string, string> dictionary = new Dictionary<string, string>();
                    // The event's index and list are this object's fields, read when the button is
                    // clicked. They reflect the most recent Select.
                    dictionary.Add("classification", list[0].Type.ToString());
                    dictionary.Add("chapter", (index+1).ToString());
                    dictionary.Add("level", (itemIndex + 1).ToString());
                    ModuleManager.Instance.uploadEventManager.UploadEvent("knowledge_checkpoint_achieved", dictionary);
                    SeePictureWindow seePictureWindow = (SeePictureWindow)ModuleManager.Instance.windowManager.OpenWindow(WindowType.SeePictureWindow);
                    // The play window takes a zero-based position, so level 25 opens list entry
                    // 24.
                    seePictureWindow.Init(itemLevel - 1, list);
                    ModuleManager.Instance.windowManager.CloseWindow(WindowType.GameDataIndexWindow);
                }
                else
                {
                    ModuleManager.Instance.windowManager.OpenWindow(WindowType.PowerNotEnoughWindow);
                }
            });
        }
    }
}

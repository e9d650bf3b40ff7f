/*
 * Fills the right-hand list of a chapter with one pooled level button per entry and wires each
 * button to start its level. Init finds the item template and the content parent under the given
 * transform. UpdateUI then returns every pooled item of this key before creating new ones, so
 * switching chapters replaces the list instead of adding to it.
 */
using Helper;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SpellIndexRightScrollView : Singleton<SpellIndexRightScrollView>
{
    private int itemCount;
    private int index;
    private GameObject itemPre;
    private Transform parentTran;

    public void Init(Transform transform, int itemCount, int index)
    {
        this.itemCount = itemCount;
        this.index = index;
        itemPre = TransformHelper.FindChildByName(transform, "Item").gameObject;
        parentTran = TransformHelper.FindChildByName(transform, "RightScrollVIewContent");
        UpdateUI();
    }

    private void UpdateUI()
    {
        ModuleManager.Instance.poolManager.CollectObjectByKey("SpellRightScrollViewItem");
        ModuleManager.Instance.componentsScriptsPoolManager.CollectObjectByKey("SpellRightScrollViewItem");
        for (int i = 0; i < itemCount; i++)
        {
            GameObject tempGo =
                ModuleManager.Instance.poolManager.CreateObject("SpellRightScrollViewItem", itemPre, parentTran);
            // Chapters hold ten levels each: chapter index 2 with item 3 gives level 24, which is
            // also the button's label.
            int level = index * 10 + i + 1;
            // Copied on each pass so that each click handler keeps its own item number.
            int itemIndex = i;
            int currentSpellingLevel = Constants.gameData.spellBreakThroughCount;
            IndexRightButtonCtrl indexRightButtonCtrl =
                ModuleManager.Instance.componentsScriptsPoolManager
                    .CreateScripts<IndexRightButtonCtrl>("SpellRightScrollViewItem");
            indexRightButtonCtrl.Init(level, currentSpellingLevel, tempGo.transform, level.ToString());
            indexRightButtonCtrl.AddListener(() =>
            {
                // Example for level 24: the event reports chapter 3 and level 4, and SpellWindow
                // opens with index 23, the zero-based form of the level.
                if (Constants.gameData.power > 0)
                {
                    Dictionary<string, string> dic = new Dictionary<string, string>();
                    dic.Add("chapter", (index + 1).ToString());
                    dic.Add("level", (itemIndex + 1).ToString());
                    ModuleManager.Instance.uploadEventManager.UploadEvent("spelling_checkpoint_achieved", dic);
                    ((SpellWindow)ModuleManager.Instance.windowManager.OpenWindow(WindowType.SpellWindow)).Init(
                        level - 1, true);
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

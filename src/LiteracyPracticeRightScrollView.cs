/*
 * Fills the right pane with the level buttons of one chapter. Select stores the chapter index,
 * level count and word list, finds the "Item" template and the "RightScrollVIewContent" parent,
 * and rebuilds from the pool. Each button is set up with its global level, the saved progress for
 * the current practice type and its word. A click with stamina left uploads an analytics event,
 * opens LiteracyWindow at that word and closes the index window.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Helper;
public class LiteracyPracticeRightScrollView : Singleton<LiteracyPracticeRightScrollView>
{
    private int itemCount;
    private int index;
    private GameObject itemPre;
    private Transform parentTran;
    List<LiteracyPractice> list;
    public void Select(Transform transform, int itemCount, int index, List<LiteracyPractice> list)
    {
        this.itemCount = itemCount;
        this.index = index;
        this.list = list;
        this.itemPre = TransformHelper.FindChildByName(transform, "Item").gameObject;

        this.parentTran = TransformHelper.FindChildByName(transform, "RightScrollVIewContent");

        UpdateUI();
    }


    private void UpdateUI()
    {
        // Collecting by key returns the previous chapter's items before new ones are created.
        MonoSingleton<ModuleManager>.Instance.poolManager.CollectObjectByKey("LiteracyRightScrollViewItem");
        MonoSingleton<ModuleManager>.Instance.componentsScriptsPoolManager.CollectObjectByKey("LiteracyRightScrollViewItem");
        for (int i = 0; i < itemCount; i++)
        {
            GameObject go = MonoSingleton<ModuleManager>.Instance.poolManager.CreateObject("LiteracyRightScrollViewItem", itemPre, parentTran);
            // Global one-based level. For example, chapter index 2 and i = 3 give level 24, which
            // shows list[23].
            int level = index * 10 + i + 1;
            // A C# for-loop variable is one variable shared by every closure, so this copy keeps
            // each button's own position.
            int itemIndex = i;
            IndexRightButtonCtrl indexRightButtonCtrl = MonoSingleton<ModuleManager>.Instance.componentsScriptsPoolManager.CreateScripts<IndexRightButtonCtrl>("LiteracyRightScrollViewItem");
            // Falls back to 1 when the practice type matches none of the branches.
            int currentLevel = 1;
            if (Constants.LiteracyPracticeType == (int)LiteracyPracticeType.mingci)
            {
                currentLevel = Constants.gameData.LiteracyType1BreakThroughCount;

            }
            else if (Constants.LiteracyPracticeType == (int)LiteracyPracticeType.chujia)
            {
                currentLevel = Constants.gameData.LiteracyType2BreakThroughCount;

            }
            else if (Constants.LiteracyPracticeType == (int)LiteracyPracticeType.xipin)
            {
                currentLevel = Constants.gameData.LiteracyType3BreakThroughCount;
            }


            indexRightButtonCtrl.Init(level, currentLevel, go.transform, list[level - 1].Word);
            indexRightButtonCtrl.AddListener(() =>
            {
                if (Constants.gameData.power > 0)
                {
                    Dictionary<string, string> dic = new Dictionary<string, string>();
                    // Classification comes from the first entry's Type. Chapter and level are
                    // one-based, and level here is the position within the chapter (1–10), not the
                    // global level.
                    dic.Add("classification", list[0].Type.ToString());
                    dic.Add("chapter", (index + 1).ToString());
                    dic.Add("level", (itemIndex + 1).ToString());

                    MonoSingleton<ModuleManager>.Instance.uploadEventManager.UploadEvent("literacy_checkpoint_achieved", dic);

                    LiteracyWindow literacyWindow = (LiteracyWindow)MonoSingleton<ModuleManager>.Instance.windowManager.OpenWindow(WindowType.LiteracyWindow);

                    // Passes the zero-based list index. LiteracyWindow.Init charges the stamina
                    // cost for this entry.
                    literacyWindow.Init(level - 1, list);
                    MonoSingleton<ModuleManager>.Instance.windowManager.CloseWindow(WindowType.GameDataIndexWindow);
                }
                else
                {
                    MonoSingleton<ModuleManager>.Instance.windowManager.OpenWindow(WindowType.PowerNotEnoughWindow);
                }

            });

        }
    }
}

/*
 * Builds the level buttons for one chapter of the quiz from a template child named Item. It reuses
 * pooled objects and controller scripts under a single pool key. Init stores the chapter and item
 * count and must run first, because UpdateUI reads them. Tapping a level checks power, logs an
 * analytics event, opens the quiz window at that level's question and closes the index window.
 */
using System.Collections.Generic;
using UnityEngine;

public class InterstingAnswerRightScrollView : Singleton<InterstingAnswerRightScrollView>
{
    private int itemCount;
    private int index;
    private GameObject itemPre;
    private Transform parentTran;

    public void Init(Transform transform,int itemCount,int index)
    {
        this.itemCount = itemCount;
        this.index = index;

        itemPre = Helper.TransformHelper.FindChildByName(transform, "Item").gameObject;
        parentTran = Helper.TransformHelper.FindChildByName(transform, "RightScrollVIewContent");

        UpdateUI();
    }

    private void UpdateUI()
    {
        //对象池回收之前创建的对象
        ModuleManager.Instance.poolManager.CollectObjectByKey("InterstingRightScrollViewItem");
        // Controller scripts are recycled under the same key as the GameObjects, so each rebuild
        // pairs fresh controllers with the reused items.
        ModuleManager.Instance.componentsScriptsPoolManager.CollectObjectByKey("InterstingRightScrollViewItem");

        for (int i = 0; i < itemCount; i++)
        {
            GameObject go = ModuleManager.Instance.poolManager.CreateObject("InterstingRightScrollViewItem", itemPre, parentTran);

            // Levels are numbered ten to a chapter, 1-based. For example, chapter index 2 with i 3
            // gives level 24, and the quiz later opens question 23.
            int level = index * 10 + i + 1;
            int breakThroughCount = Constants.gameData.InterestingQuestionBreakThroughCount;
            // The for variable i is shared by every closure. Copying it here lets each button
            // report its own level number instead of itemCount.
            int itemIndex = i;

            IndexRightButtonCtrl ctrl = ModuleManager.Instance.componentsScriptsPoolManager.CreateScripts<IndexRightButtonCtrl>("InterstingRightScrollViewItem");
            ctrl.Init(level, breakThroughCount, go.transform, level.ToString());

            ctrl.AddListener(() =>
            {
                if (Constants.gameData.power > 0)
                {
                    Dictionary<string, string> dic = new Dictionary<string, string>();
                    // The event carries chapter and level as 1-based strings, for example "3" and
                    // "4" for index 2 and i 3.
                    dic.Add("chapter", (index + 1).ToString());
                    dic.Add("level", (itemIndex + 1).ToString());
                    ModuleManager.Instance.uploadEventManager.UploadEvent("answer_checkpoint_achied", dic);

                    InterstingAnswerWindow window = (InterstingAnswerWindow)ModuleManager.Instance.windowManager.OpenWindow(WindowType.InterstingAnswerWindow);
                    // The quiz list is 0-based, so level 24 maps to question index 23. The default
                    // isDeletePower charges power as the window opens.
                    window.Init(level - 1);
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

/*
 * Builds the chapter buttons in the left pane, with ten levels per chapter. Selecting one
 * highlights it and asks LiteracyPracticeRightScrollView to list that chapter's levels in the pane
 * taken from the open LiteracyPracticeIndexWindow. After building, Init raises
 * LiteracyIndexLeftButton so Dispatch jumps to the chapter holding the saved progress for the
 * current practice type. Pooled items are collected by key before each rebuild.
 */
using UnityEngine;
using Helper;
using System.Collections.Generic;

public class LiteracyPracticeLeftScrollView : Singleton<LiteracyPracticeLeftScrollView>
{

    private Transform transform;
    private Transform rightScrollView;
    List<LiteracyPractice> list;

    List<LeftButton> leftButtons = new List<LeftButton>();

    public void Init(Transform transform, List<LiteracyPractice> list)
    {
        this.transform = transform;
        this.list = list;
        this.rightScrollView = ((LiteracyPracticeIndexWindow)MonoSingleton<ModuleManager>.Instance.windowManager.GetWindow(WindowType.LiteracyPracticeIndexWindow)).rightScrollView;
        UpdateUI();

        // The listener is removed and re-added on every Init. The event is then raised at once, so
        // Dispatch runs against the buttons UpdateUI just built.
        MonoSingleton<ModuleManager>.Instance.gameDataEvent.RemoveEventListener(EventId.LiteracyIndexLeftButton);
        MonoSingleton<ModuleManager>.Instance.gameDataEvent.AddEventListener(EventId.LiteracyIndexLeftButton, Dispatch);
        MonoSingleton<ModuleManager>.Instance.gameDataEvent.Dispatch(EventId.LiteracyIndexLeftButton);
    }


    private void UpdateUI()
    {
        GameObject item = TransformHelper.FindChildByName(transform, "Item").gameObject;



        Transform parentTran = TransformHelper.FindChildByName(transform, "LeftScrollViewContent");

        // Rounds up to whole chapters: 23 entries give 3 chapters, and 20 entries give 2.
        int count = 0;
        if (list.Count % 10 == 0)
        {
            count = list.Count / 10;
        }
        else
        {
            count = list.Count / 10 + 1;
        }

        // Both the GameObject pool and the script pool are collected under the same key, so items
        // from an earlier Init are reused rather than stacked.
        MonoSingleton<ModuleManager>.Instance.poolManager.CollectObjectByKey("LiteracyLeftScrollVIewItem");
        MonoSingleton<ModuleManager>.Instance.componentsScriptsPoolManager.CollectObjectByKey("LiteracyLeftScrollVIewItem");
        leftButtons.Clear();

        for (int i = 0; i < count; i++)
        {
            GameObject go = MonoSingleton<ModuleManager>.Instance.poolManager.CreateObject("LiteracyLeftScrollVIewItem", item, parentTran);


            go.SetActive(true);
            go.transform.SetParent(parentTran, false);

            LeftButton leftButton = MonoSingleton<ModuleManager>.Instance.componentsScriptsPoolManager.CreateScripts<LeftButton>("LiteracyLeftScrollVIewItem");
            // Each button is labelled with a format string that inserts the one-based chapter
            // number i + 1.
            leftButton.Init(go.transform, string.Format("第 {0} 章", i + 1));

            leftButton.AddListener(() =>
            {
                SelectButton(leftButton);
            });
            leftButtons.Add(leftButton);

        }

        // The first chapter is selected as a default. The Dispatch call at the end of Init then
        // moves the selection to the progress chapter.
        SelectButton(leftButtons[0]);
    }


    void SelectButton(LeftButton leftButton)
    {
        for (int i = 0; i < leftButtons.Count; i++)
        {
            if (leftButtons[i] == leftButton)
            {
                leftButtons[i].Select();


                // Every chapter except the last has 10 levels. The last one gets the remainder:
                // with 23 entries, chapter index 2 gets 3, and with 20 entries it gets 10.
                int count = 10;
                if (i == leftButtons.Count - 1)
                {
                    if (list.Count % 10 == 0)
                    {
                        count = 10;
                    }
                    else
                    {
                        count = list.Count % 10;
                    }
                }
                else
                {
                    count = 10;
                }

                Singleton<LiteracyPracticeRightScrollView>.Instance.Select(rightScrollView, count, i, list);
            }
            else
            {
                leftButtons[i].UnSelect();
            }

        }
    }

    void Dispatch(string str)
    {

        // Stays 1 if the practice type matches none of the three branches.
        int level = 1;
        if (Constants.LiteracyPracticeType == (int)LiteracyPracticeType.mingci)
        {
            level = Constants.gameData.LiteracyType1BreakThroughCount;

        }
        else if (Constants.LiteracyPracticeType == (int)LiteracyPracticeType.chujia)
        {
            level = Constants.gameData.LiteracyType2BreakThroughCount;

        }
        else if (Constants.LiteracyPracticeType == (int)LiteracyPracticeType.xipin)
        {
            level = Constants.gameData.LiteracyType3BreakThroughCount;
        }

        //当前位置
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

        SelectButton(leftButtons[index - 1]);
    }
}

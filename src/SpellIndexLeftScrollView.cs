/*
 * Builds the chapter column of the spelling index. It makes one pooled LeftButton for each block
 * of ten StrongestSpelling entries, and only one button is selected at a time. Selecting a chapter
 * passes its entry count and index to SpellIndexRightScrollView. Init reads the rightScrollView of
 * SpellIndexWindow, so that window must be open first. Each gameData dispatch then selects the
 * chapter that holds the current spelling breakthrough.
 */
using Helper;
using System.Collections.Generic;
using UnityEngine;

public class SpellIndexLeftScrollView : Singleton<SpellIndexLeftScrollView>
{
    Transform transform;
    Transform rightScrollView;
    List<LeftButton> leftButtons = new List<LeftButton>();
    public SpellIndexLeftScrollView()
    {
    }

    public void Init(Transform transform)
    {
        this.transform = transform;
        rightScrollView = ((SpellIndexWindow)ModuleManager.Instance.windowManager.GetWindow(WindowType.SpellIndexWindow)).rightScrollView;
        UpdateUI();
        // Removing first keeps a second Init from stacking another Dispatch handler.
        ModuleManager.Instance.gameDataEvent.RemoveEventListener(EventId.gameData, Dispatch);
        ModuleManager.Instance.gameDataEvent.AddEventListener(EventId.gameData, Dispatch);
        ModuleManager.Instance.gameDataEvent.Dispatch(EventId.gameData);
    }
    void UpdateUI()
    {
        GameObject itemModel = TransformHelper.FindChildByName(transform, "Item").gameObject;
        Transform leftScrollViewContent = TransformHelper.FindChildByName(transform, "LeftScrollViewContent");

        Print.Log(Constants.StrongestSpelList.StrongestSpelling.Count);


        // The chapter count is Count / 10 rounded up: 25 entries give 3 chapters, 30 give 3, 31
        // give 4.
        int chapterCount = 0;
        if (Constants.StrongestSpelList.StrongestSpelling.Count % 10 == 0)
        {
            chapterCount = Constants.StrongestSpelList.StrongestSpelling.Count / 10;
        }
        else
        {
            chapterCount = Constants.StrongestSpelList.StrongestSpelling.Count / 10 + 1;
        }
        // Items and LeftButton scripts from an earlier build go back to both pools under the same
        // key, and leftButtons is cleared to match before the rebuild.
        ModuleManager.Instance.poolManager.CollectObjectByKey("SpellLeftScrollVIewItem");
        ModuleManager.Instance.componentsScriptsPoolManager.CollectObjectByKey("SpellLeftScrollVIewItem");
        leftButtons.Clear();
        for (int i = 0; i < chapterCount; i++)
        {
            GameObject item = ModuleManager.Instance.poolManager.CreateObject("SpellLeftScrollVIewItem", itemModel, leftScrollViewContent);
            item.SetActive(true);
            item.transform.SetParent(leftScrollViewContent, false);


            LeftButton leftButton = ModuleManager.Instance.componentsScriptsPoolManager.CreateScripts<LeftButton>("SpellLeftScrollVIewItem");

            leftButton.Init(item.transform, string.Format("第 {0} 章", i + 1));
            // The closure captures this iteration's leftButton, so each click selects its own
            // chapter.
            leftButton.AddListener(() =>
            {
                SelectButton(leftButton);
            });
            leftButtons.Add(leftButton);

        }
        // The first chapter is selected by default; the gameData dispatch in Init can then move
        // the selection.
        SelectButton(leftButtons[0]);
    }

    void SelectButton(LeftButton leftButton)
    {
        for (int i = 0; i < leftButtons.Count; i++)
        {
            if (leftButtons[i] == leftButton)
            {
                leftButtons[i].Select();
                // Every chapter holds 10 entries except the last, which holds Count % 10 when that
                // is not zero; with 25 entries the third chapter holds 5.
                int count = 10;
                if (i == leftButtons.Count - 1)
                {
                    if (Constants.StrongestSpelList.StrongestSpelling.Count % 10 == 0)
                    {
                        count = 10;
                    }
                    else
                    {
                        count = Constants.StrongestSpelList.StrongestSpelling.Count % 10;
                    }
                }
                else
                {
                    count = 10;
                }
                // Passes the zero-based chapter index i together with the count.
                Singleton<SpellIndexRightScrollView>.Instance.Init(rightScrollView, count, i);
            }
            else
            {
                leftButtons[i].UnSelect();
            }
        }
    }
    void Dispatch(string str)
    {
        // Turns the breakthrough count into a one-based chapter: 23 gives 23 % 10 = 3, which is
        // above 0, so chapter 23 / 10 + 1 = 3; a count of 20 gives chapter 2.
        int finishCount = Constants.gameData.spellBreakThroughCount % 10;
        Print.Log(Constants.gameData.spellBreakThroughCount);
        int index = 0;
        if (finishCount > 0)
        {
            index = Constants.gameData.spellBreakThroughCount / 10 + 1;
        }
        else if (finishCount == 0)
        {
            index = Constants.gameData.spellBreakThroughCount / 10;
        }

        Print.Log("index=" + index);
        SelectButton(leftButtons[index - 1]);
    }
}

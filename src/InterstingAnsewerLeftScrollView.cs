/*
 * Builds the chapter list for the quiz mode from Constants.InterestingQuestionList. Each chapter
 * covers ten questions. Selecting a chapter highlights its button and re-initialises the
 * right-hand scroll view with that chapter's index and question count. On each gameData event,
 * Dispatch selects a chapter worked out from InterestingQuestionBreakThroughCount. Init must be
 * called on the singleton after InterstingAnswerIndexWindow exists, because it fetches that window
 * to find the right-hand view.
 */
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using Game.View;
using Helper;
using LitJson;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class InterstingAnsewerLeftScrollView : Singleton<InterstingAnsewerLeftScrollView>
{
    Transform transform;
    Transform rightScrollView;
    /// <summary>
    /// One entry per chapter, in chapter order. The list position is the chapter index passed to
    /// the right-hand view.
    /// </summary>
    List<LeftButton> leftButtons = new List<LeftButton>();
    public void Init(Transform transform)
    {
        this.transform = transform;
        // Goes back through the window manager to the index window's rightScrollView, which
        // searches for the child by name on every access.
        rightScrollView = (ModuleManager.Instance.windowManager.GetWindow(WindowType.InterstingAnswerIndexWindow)as InterstingAnswerIndexWindow).rightScrollView;
        UpdateUI();
        // Removing first keeps a second Init from stacking another Dispatch handler.
        ModuleManager.Instance.gameDataEvent.RemoveEventListener(EventId.gameData, Dispatch);
        ModuleManager.Instance.gameDataEvent.AddEventListener(EventId.gameData, Dispatch);
        ModuleManager.Instance.gameDataEvent.Dispatch(EventId.gameData);
    }

    private void UpdateUI()
    {
        GameObject prefabs = Helper.TransformHelper.FindChildByName(transform, "Item").gameObject;
        Transform content = Helper.TransformHelper.FindChildByName(transform, "LeftScrollViewContent");
        Print.Log(Constants.InterestingQuestionList.InterestingQuestion.Count);
        int rightScrollCount = 0;
        // The chapter count is rounded up to whole groups of ten: 30 questions give 3 chapters,
        // and 23 questions also give 3.
        if (Constants.InterestingQuestionList.InterestingQuestion.Count % 10 == 0)
        {
            rightScrollCount = Constants.InterestingQuestionList.InterestingQuestion.Count / 10;
        }
        else
        {
            rightScrollCount = Constants.InterestingQuestionList.InterestingQuestion.Count / 10 + 1;
        }
        // Pooled items and the button list are cleared before rebuilding, so a second Init does
        // not add to them.
        ModuleManager.Instance.poolManager.CollectObjectByKey("InterstingAnserLeftScrollVIewItem");
        ModuleManager.Instance.componentsScriptsPoolManager.CollectObjectByKey("InterstingAnserLeftScrollVIewItem");
        leftButtons.Clear();
        for (int i = 0; i < rightScrollCount; i++)
        {
            GameObject gameObject = ModuleManager.Instance.poolManager.CreateObject("InterstingAnserLeftScrollVIewItem", prefabs, content);
            gameObject.SetActive(true);
            gameObject.transform.SetParent(content, false);
            LeftButton leftButton = ModuleManager.Instance.componentsScriptsPoolManager.CreateScripts<LeftButton>("InterstingAnserLeftScrollVIewItem");
            // The label number starts at one (i + 1), while the list index starts at zero.
            leftButton.Init(gameObject.transform, string.Format("第 {0} 章", i + 1));
            // leftButton is declared inside the loop body, so each delegate captures its own
            // button and not the last one created.
            leftButton.AddListener(delegate () { SelectButton(leftButton); });
            leftButtons.Add(leftButton);
        }
        // The first chapter is selected once the list is built, before Dispatch moves the
        // selection to the progress chapter.
        SelectButton(leftButtons[0]);

    }

    private void SelectButton(LeftButton leftButton)
    {
        for (int i = 0; i < leftButtons.Count; i++)
        {
            if (leftButtons[i] == leftButton)
            {
                leftButtons[i].Select();              
                int count = 10;
                // Only the last chapter can be short. With 23 questions, chapters 0 and 1 get 10
                // and chapter 2 gets 23 % 10 = 3. With 30 questions, the last chapter gets 10.
                if (i == leftButtons.Count - 1)
                {
                    if (Constants.InterestingQuestionList.InterestingQuestion.Count % 10 == 0)
                    {
                        count = 10;
                    }
                    else
                    {
                        count = Constants.InterestingQuestionList.InterestingQuestion.Count % 10;
                    }
                }
                else
                {
                    count = 10;
                }
                // The right-hand view is re-initialised only for the matching button. Every other
                // button is just unselected.
                Singleton<InterstingAnswerRightScrollView>.Instance.Init(rightScrollView, count, i);
            }
            else
            {
                leftButtons[i].UnSelect();
            }
        }
    }

    private void Dispatch(string str)
    {
        // A chapter number is worked out from the progress count. A count of 23 leaves a remainder
        // of 3 and gives chapter 3, so index 2 is selected. A count of 20 leaves no remainder and
        // gives chapter 2, so index 1 is selected.
        int finishCount = Constants.gameData.InterestingQuestionBreakThroughCount % 10;
        Print.Log(Constants.gameData.InterestingQuestionBreakThroughCount);
        int chapter = 0;
        if (finishCount > 0)
        {
            chapter = Constants.gameData.InterestingQuestionBreakThroughCount / 10 + 1;
        }
        else if (finishCount == 0)
        {
            chapter = Constants.gameData.InterestingQuestionBreakThroughCount / 10;
        }
        Print.Log("index=" + chapter);
        SelectButton(leftButtons[chapter - 1]);
    }
}

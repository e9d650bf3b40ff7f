/*
 * Shows the result screen after a literacy item is finished and records the progress.
 * WanCtrl.SuccessFinish opens it and calls Init with the finished LiteracyPractice and that item's
 * index in its type's list. Init fills the labels, hides the next button on the last item and
 * opens GameDataWindow. Save then updates the per-type breakthrough counter, coins, today's
 * progress and the daily task, persists the data and dispatches refresh events. The buttons lead
 * back to the index window, home, or into the next item through LiteracyWindow.Init, which needs
 * power above zero.
 */
using DG.Tweening;
using Game.Const;
using Game.View;
using Helper;
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class LiteratacySuccessWindow : BaseWindow
{
    /// <summary>
    /// Set by Init; every later branch reads its Type to choose Type1, Type2 or Type3 of
    /// Constants.literacyPracticeList.
    /// </summary>
    private LiteracyPractice literacyPractice;
    /// <summary>
    /// Zero-based index of the finished item in its type's list, compared against that list's Count
    /// to detect the last item.
    /// </summary>
    private int index;
    /// <summary>
    /// Gives the window manager this window's type and the prefab path it is built from; it is not
    /// resident and belongs to no scene type.
    /// </summary>
    public LiteratacySuccessWindow()
    {
        selfType = WindowType.LiteratacySuccessWindow;
        scenesType = ScenesType.None;
        resident = false;
        resName = "SuccessWindow/SuccessWindow";
    }

    public override void Update(float deltaTime)
    {
        base.Update(deltaTime);
    }

    protected override void Awake()
    {
        base.Awake();
        // Plays the open animation on the "BG" child and requests an interstitial ad each time
        // this window is created.
        ModuleManager.Instance.animationManager.OpenWindowAnimation(transform.FindChildByName("BG"));
        ModuleManager.Instance.advManager.ShowInterstitial();
    }

    protected override void OnAddListener()
    {
        base.OnAddListener();
    }

    protected override void OnDisable()
    {
        base.OnDisable();
    }

    protected override void OnEnable()
    {
        base.OnEnable();
    }

    protected override void OnRemoveListener()
    {
        base.OnRemoveListener();
    }


    /// <summary>
    /// Call this right after opening the window, because the button handlers and NextLevel read the
    /// fields set here. UpdateUI runs before Save, so GameDataWindow is already open when Save
    /// dispatches EventId.gameData.
    /// </summary>
    public void Init(LiteracyPractice literacyPractice, int index)
    {
        this.literacyPractice = literacyPractice;
        this.index = index;

        UpdateUI();
        Save();
    }

    /// <summary>
    /// Grants the breakthrough reward only for the furthest item reached in that type. The stored
    /// count is the one-based number of the next item to clear. For example, with 10 Type1 items
    /// and LiteracyType1BreakThroughCount 3, finishing index 2 matches 2 + 1 == 3, adds
    /// GameBreakthrough[1].RewardCoins and moves the count to 4. Replaying index 1 gives nothing.
    /// </summary>
    private void Save()
    {
        if(literacyPractice.Type == 1)
        {
            // Excludes the last item of the list (index Count - 1), so finishing it changes
            // neither coins nor the counter.
            if (index < Constants.literacyPracticeList.Type1.Count - 1)
            {
                // Clamps a counter that has reached or passed the list length down to Count before
                // the comparison.
                if (Constants.gameData.LiteracyType1BreakThroughCount >= Constants.literacyPracticeList.Type1.Count)
                {
                    Constants.gameData.LiteracyType1BreakThroughCount = Constants.literacyPracticeList.Type1.Count;
                }
                if (index + 1 == Constants.gameData.LiteracyType1BreakThroughCount)
                {
                    Constants.gameData.coin += Constants.GameBreakthroughList.GameBreakthrough[1].RewardCoins;
                    Constants.gameData.LiteracyType1BreakThroughCount++;
                }
            }
        }
        else if (literacyPractice.Type == 2)
        {
            // Applies the same rule as Type1, using Type2 and LiteracyType2BreakThroughCount; the
            // Type3 branch below does the same with its own list and counter.
            if (index < Constants.literacyPracticeList.Type2.Count - 1)
            {
                if (Constants.gameData.LiteracyType2BreakThroughCount >= Constants.literacyPracticeList.Type2.Count)
                {
                    Constants.gameData.LiteracyType2BreakThroughCount = Constants.literacyPracticeList.Type2.Count;
                }
                if (index + 1 == Constants.gameData.LiteracyType2BreakThroughCount)
                {
                    Constants.gameData.coin += Constants.GameBreakthroughList.GameBreakthrough[1].RewardCoins;
                    Constants.gameData.LiteracyType2BreakThroughCount++;
                }
            }
        }
        else if (literacyPractice.Type == 3)
        {
            if (index < Constants.literacyPracticeList.Type3.Count-1)
            {
                if (Constants.gameData.LiteracyType3BreakThroughCount >= Constants.literacyPracticeList.Type3.Count)
                {
                    Constants.gameData.LiteracyType3BreakThroughCount = Constants.literacyPracticeList.Type3.Count;
                }
                if (index + 1 == Constants.gameData.LiteracyType3BreakThroughCount)
                {
                    Constants.gameData.coin += Constants.GameBreakthroughList.GameBreakthrough[1].RewardCoins;
                    Constants.gameData.LiteracyType3BreakThroughCount++;
                }
            }
        }

        // Runs for every type, including any value outside 1 to 3. The data is saved, listeners
        // are refreshed, and today's literacy progress grows by one on every completion, including
        // replays.
        ModuleManager.Instance.iOManager.SaveGameData();
        ModuleManager.Instance.gameDataEvent.Dispatch(EventId.gameData);
        ModuleManager.Instance.gameDataEvent.Dispatch(EventId.LiteracyIndexLeftButton);
        Constants.todayProgress.literatacyProgress++;
        ModuleManager.Instance.dailyTaskManager.WriteDailyTask();
        ModuleManager.Instance.gameDataEvent.Dispatch(EventId.TodayProgress);
    }

    /// <summary>
    /// Fills the labels from the finished item. The title names the mastered Word, and the coin
    /// label shows GameBreakthrough[1].RewardCoins in every case.
    /// </summary>
    private void UpdateUI()
    {
        transform.FindChildByName("Tittle").GetComponent<Text>().text = "你已经掌握了\"" + literacyPractice.Word + "\"汉字";
        transform.FindChildByName("ConteText").GetComponent<Text>().text = literacyPractice.Word;
        transform.FindChildByName("PhraseText").GetComponent<Text>().text = literacyPractice.Phrase;
        transform.FindChildByName("CoinText").GetComponent<Text>().text = "+ " + Constants.GameBreakthroughList.GameBreakthrough[1].RewardCoins.ToString();
        // Hides NextBtn only on the last item of the type's list; this matches NextLevel, which
        // opens the index window in that case.
        if(literacyPractice.Type ==1)
        {
            if (index == Constants.literacyPracticeList.Type1.Count - 1)
            {
                transform.FindChildByName("NextBtn").gameObject.SetActive(false);
            }
        }
        else if (literacyPractice.Type ==2)
        {
            if (index == Constants.literacyPracticeList.Type2.Count - 1)
            {
                transform.FindChildByName("NextBtn").gameObject.SetActive(false);
            }
        }
        else if (literacyPractice.Type == 3)
        {
            if (index == Constants.literacyPracticeList.Type3.Count - 1)
            {
                transform.FindChildByName("NextBtn").gameObject.SetActive(false);
            }
        }

        // Opens GameDataWindow alongside this window; the Back, Next and Home paths each close it
        // again.
        ModuleManager.Instance.windowManager.OpenWindow(WindowType.GameDataWindow);
    }

    /// <summary>
    /// Matches buttons by GameObject name; a button with any other name gets no handler.
    /// </summary>
    protected override void RegisterUIEvent()
    {
        base.RegisterUIEvent();
        
        for (var i = 0; i < buttonList.Length; i++)
        {
            if (buttonList[i].name == "BackBtn")
            {
                // Back leaves the item sequence: it closes this window and GameDataWindow, opens
                // GameDataIndexWindow and dispatches LiteracyIndexLeftButton.
                buttonList[i].onClick.AddListener(() =>
                {
                    ModuleManager.Instance.windowManager.CloseWindow(selfType);
                    ModuleManager.Instance.windowManager.CloseWindow(WindowType.GameDataWindow);
                    ModuleManager.Instance.windowManager.OpenWindow(WindowType.GameDataIndexWindow);
                    ModuleManager.Instance.gameDataEvent.Dispatch(EventId.LiteracyIndexLeftButton);
                });
            }
            else if(buttonList[i].name == "HomeBtn")
            {
                buttonList[i].onClick.AddListener(() =>
                {
                    GotoHome();
                });
            }
            else if (buttonList[i].name == "NextBtn")
            {
                buttonList[i].onClick.AddListener(() =>
                {
                    NextLevel();
                });
            }
        }
    }

    /// <summary>
    /// Starts the next item when power is above zero; otherwise it only opens PowerNotEnoughWindow
    /// and this window stays open. This window closes first. Then either LiteracyWindow opens and
    /// is initialised with index + 1 and the same type's list, or GameDataIndexWindow opens when
    /// index + 1 reaches Count (for example, index 9 of a 10-item list).
    /// </summary>
    public void NextLevel()
    {
        if (Constants.gameData.power > 0)
        {
            ModuleManager.Instance.windowManager.CloseWindow(selfType);
            if (literacyPractice.Type == 1)
            {
                if (index + 1 < Constants.literacyPracticeList.Type1.Count)
                {
                    LiteracyWindow literacyWindow = (LiteracyWindow)ModuleManager.Instance.windowManager.OpenWindow(WindowType.LiteracyWindow);
                    literacyWindow.Init(index + 1, Constants.literacyPracticeList.Type1);
                }
                else
                {
                    ModuleManager.Instance.windowManager.OpenWindow(WindowType.GameDataIndexWindow);
                }
            }
            else if (literacyPractice.Type == 2)
            {
                if (index + 1 < Constants.literacyPracticeList.Type2.Count)
                {
                    LiteracyWindow literacyWindow = (LiteracyWindow)ModuleManager.Instance.windowManager.OpenWindow(WindowType.LiteracyWindow);
                    literacyWindow.Init(index + 1, Constants.literacyPracticeList.Type2);
                }
                else
                {
                    ModuleManager.Instance.windowManager.OpenWindow(WindowType.GameDataIndexWindow);
                }
            }
            else if (literacyPractice.Type == 3)
            {
                if (index + 1 < Constants.literacyPracticeList.Type3.Count)
                {
                    LiteracyWindow literacyWindow = (LiteracyWindow)ModuleManager.Instance.windowManager.OpenWindow(WindowType.LiteracyWindow);
                    literacyWindow.Init(index + 1, Constants.literacyPracticeList.Type3);
                }
                else
                {
                    ModuleManager.Instance.windowManager.OpenWindow(WindowType.GameDataIndexWindow);
                }
            }

            ModuleManager.Instance.windowManager.CloseWindow(WindowType.GameDataWindow);
        }
        else
        {
            ModuleManager.Instance.windowManager.OpenWindow(WindowType.PowerNotEnoughWindow);
        }

    }

    /// <summary>
    /// Closes this window together with the literacy index, first and game data windows, then asks
    /// advManager.ShowInters for an ad.
    /// </summary>
    public void GotoHome()
    {
        ModuleManager.Instance.windowManager.CloseWindow(selfType);
        ModuleManager.Instance.windowManager.CloseWindow(WindowType.LiteracyPracticeIndexWindow);
        ModuleManager.Instance.windowManager.CloseWindow(WindowType.LiteracyPracticeFirstWindow);
        ModuleManager.Instance.windowManager.CloseWindow(WindowType.GameDataWindow);
        ModuleManager.Instance.advManager.ShowInters();
    }
}

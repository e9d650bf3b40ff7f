/*
 * Shows the success screen after a see-picture level is solved, records the progress and offers
 * the next step. Init must be called with the solved SeePicture and its zero-based index in that
 * Type's list. It first builds the screen (reward text, answer, image, NextBtn visibility) and
 * then runs Save. Save may pay coins and advance the per-type breakthrough count, then persists
 * the data and dispatches refresh events. Type chooses among Constants.seePicturesList.Type1,
 * Type2 and Type3 throughout. NextBtn moves to the next level if power allows, BackBtn returns to
 * the level index and HomeBtn closes the see-picture windows.
 */
using System.Linq;
using DG.Tweening;
using DG.Tweening.Core;
using Game.Event;
using Game.View;
using Helper;
using UnityEngine;
using UnityEngine.UI;

public class SeePictureSuccesssWindow : BaseWindow
{
    SeePicture seePicture;
    /// <summary>
    /// Zero-based position of the solved level inside the list chosen by seePicture.Type.
    /// </summary>
    int index;
    public SeePictureSuccesssWindow()
    {
        selfType = WindowType.SeePictureSuccesssWindow;
        scenesType = ScenesType.None;
        resident = false;
        resName = "SuccessWindow/SeePictureSuccesssWindow"; //输入窗口资源名称
    }

    public override void Update(float deltaTime)
    {
        base.Update(deltaTime);
    }

    protected override void Awake()
    {
        base.Awake();
        // An interstitial advert is requested each time this screen is created.
        MonoSingleton<ModuleManager>.Instance.animationManager.OpenWindowAnimation(transform.FindChildByName("BG"));
        MonoSingleton<ModuleManager>.Instance.advManager.ShowInterstitial();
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
        // GameDataWindow is opened alongside this screen; BackBtn, NextLevel and GotoHome each
        // close it again.
        MonoSingleton<ModuleManager>.Instance.windowManager.OpenWindow(WindowType.GameDataWindow);
    }

    protected override void OnRemoveListener()
    {
        base.OnRemoveListener();
    }

    /// <summary>
    /// UpdateUI runs before Save, so the screen is built before progress changes; both depend on
    /// the two fields set here.
    /// </summary>
    public void Init(SeePicture seePicture, int index)
    {
        this.seePicture = seePicture;
        this.index = index;
        UpdateUI();
        Save();
    }
    void Save()
    {
        // The three Type branches differ only in the list and the breakthrough counter they use. A
        // Type outside 1 to 3 skips the reward but still saves and counts today's progress.
        if (seePicture.Type == 1)
        {
            // The last level of a list never enters this block. With 10 levels, index 9 fails 9 <
            // 9, so neither the clamp nor the reward runs.
            if (index < Constants.seePicturesList.Type1.Count - 1)
            {
                // A stored count at or above the list length is clamped back to that length before
                // the comparison below.
                if (Constants.gameData.SeePictureType1BreakThroughCount >= Constants.seePicturesList.Type1.Count)
                {
                    Constants.gameData.SeePictureType1BreakThroughCount = Constants.seePicturesList.Type1.Count;
                }
                // Coins are paid only for the newest unlocked level. With a count of 4, solving
                // index 3 pays the breakthrough reward and raises the count to 5, while replaying
                // index 0 to 2 pays nothing.
                if (index + 1 == Constants.gameData.SeePictureType1BreakThroughCount)
                {
                    Constants.gameData.coin += Constants.GameBreakthroughList.GameBreakthrough[(int)CrossType.SeePicture].RewardCoins;
                    Constants.gameData.SeePictureType1BreakThroughCount++;
                }
                
            }
        }
        else if (seePicture.Type == 2)
        {
            if (index < Constants.seePicturesList.Type2.Count - 1)
            {
                if (Constants.gameData.SeePictureType2BreakThroughCount >= Constants.seePicturesList.Type2.Count)
                {
                    Constants.gameData.SeePictureType2BreakThroughCount = Constants.seePicturesList.Type2.Count;
                }
                if (index + 1 == Constants.gameData.SeePictureType2BreakThroughCount)
                {
                    Constants.gameData.coin += Constants.GameBreakthroughList.GameBreakthrough[(int)CrossType.SeePicture].RewardCoins;
                    Constants.gameData.SeePictureType2BreakThroughCount++;
                }
                
            }
        }
        else if (seePicture.Type == 3)
        {
            if (index < Constants.seePicturesList.Type3.Count - 1)
            {
                if (Constants.gameData.SeePictureType3BreakThroughCount >= Constants.seePicturesList.Type3.Count)
                {
                    Constants.gameData.SeePictureType3BreakThroughCount = Constants.seePicturesList.Type3.Count;
                }
                if (index + 1 == Constants.gameData.SeePictureType3BreakThroughCount)
                {
                    Constants.gameData.coin += Constants.GameBreakthroughList.GameBreakthrough[(int)CrossType.SeePicture].RewardCoins;
                    Constants.gameData.SeePictureType3BreakThroughCount++;
                }
                
            }
        }
        // Saving comes after the coin and counter changes so the new values are stored; the events
        // then let listening views refresh coins and the index buttons.
        MonoSingleton<ModuleManager>.Instance.iOManager.SaveGameData();
        MonoSingleton<ModuleManager>.Instance.gameDataEvent.Dispatch(EventId.gameData);
        MonoSingleton<ModuleManager>.Instance.gameDataEvent.Dispatch(EventId.SeePictureIndexLeftButton);
        // Today's progress grows on every success, including replays and the last level, and
        // WriteDailyTask writes it before the TodayProgress event goes out.
        Constants.todayProgress.seePictureProgress++;
        MonoSingleton<ModuleManager>.Instance.dailyTaskManager.WriteDailyTask();
        MonoSingleton<ModuleManager>.Instance.gameDataEvent.Dispatch(EventId.TodayProgress);
    }

    void UpdateUI()
    {
        // The displayed reward is the see-picture breakthrough entry, the amount that Save pays.
        transform.FindChildByName("CoinText").GetComponent<Text>().text = "+ " + Constants.GameBreakthroughList.GameBreakthrough[(int)CrossType.SeePicture].RewardCoins.ToString();
        // Any Type other than 1 or 2 falls through to the Type3 length.
        int levelCount = seePicture.Type == 1 ? Constants.seePicturesList.Type1.Count
                       : seePicture.Type == 2 ? Constants.seePicturesList.Type2.Count
                       : Constants.seePicturesList.Type3.Count;
        // NextBtn is hidden on the final level of the list, for example index 9 of 10.
        if (index == levelCount - 1)
        {
            transform.FindChildByName("NextBtn").gameObject.SetActive(false);
        }
        string strText = seePicture.RightAnswer;

        // Type 3 answers are shown whole in EnglishText. Other types get one cloned Item per
        // character of RightAnswer under Content.
        if (seePicture.Type == 3)
        {
            transform.FindChildByName("EnglishText")
                     .gameObject.SetActive(true);
            transform.FindChildByName("EnglishText")
                     .GetComponent<Text>().text = seePicture.RightAnswer;
        }
        else
        {
            GameObject item = transform.FindChildByName("Item").gameObject;
            Transform content = transform.FindChildByName("Content");
            foreach (var character in strText)
            {
                // The template Item is cloned and the clone activated, so the template itself can
                // stay hidden; SetParent with false keeps the clone's local layout.
                GameObject go = Instantiate(item);
                go.SetActive(true);
                go.transform.SetParent(content, false);
                go.transform.FindChildByName("ContentText")
                    .GetComponent<Text>().text = character.ToString();
            }
        }
        
        string strImageName = seePicture.FileName;
        //截取
        strImageName = strImageName.Split('.')[0];
        transform.FindChildByName("AnswerImage")
                 .GetComponent<Image>().sprite = MonoSingleton<ResManager>.Instance.LoadSeePicture(strImageName);
        
    }

    protected override void RegisterUIEvent()
    {
        base.RegisterUIEvent();
        for (int i = 0; i < buttonList.Length; i++)
        {

            if (buttonList[i].name == "BackBtn")
            {
                buttonList[i].onClick.AddListener(() =>
                {
                    MonoSingleton<ModuleManager>.Instance.windowManager.CloseWindow(selfType);
                    MonoSingleton<ModuleManager>.Instance.windowManager.CloseWindow(WindowType.GameDataWindow);
                    MonoSingleton<ModuleManager>.Instance.windowManager.OpenWindow(WindowType.GameDataIndexWindow);
                });
            }
            else if (buttonList[i].name == "HomeBtn")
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

    public void NextLevel()
    {
        // Power is only checked here; this screen does not spend any.
        if (Constants.gameData.power > 0)
        {
            MonoSingleton<ModuleManager>.Instance.windowManager.CloseWindow(selfType);
            if (seePicture.Type == 1)
            {
                // Opens the following level from the same list. Past the end it falls back to the
                // level index, a case the hidden NextBtn already avoids.
                if (index + 1 < Constants.seePicturesList.Type1.Count)
                {
                    ((SeePictureWindow)MonoSingleton<ModuleManager>.Instance.windowManager.OpenWindow(WindowType.SeePictureWindow))
                  .Init(index + 1, Constants.seePicturesList.Type1);
                }
                else
                {
                    MonoSingleton<ModuleManager>.Instance.windowManager.OpenWindow(WindowType.GameDataIndexWindow);
                }
            }
            else if (seePicture.Type == 2)
            {
                if (index + 1 < Constants.seePicturesList.Type2.Count)
                {
                    ((SeePictureWindow)MonoSingleton<ModuleManager>.Instance.windowManager.OpenWindow(WindowType.SeePictureWindow))
                           .Init(index + 1, Constants.seePicturesList.Type2);
                }
                else
                {
                    MonoSingleton<ModuleManager>.Instance.windowManager.OpenWindow(WindowType.GameDataIndexWindow);
                }
            }
            else if (seePicture.Type == 3)
            {
                if (index + 1 < Constants.seePicturesList.Type3.Count)
                {
                    ((SeePictureWindow)MonoSingleton<ModuleManager>.Instance.windowManager.OpenWindow(WindowType.SeePictureWindow))
                            .Init(index + 1, Constants.seePicturesList.Type3);
                }
                else
                {
                    MonoSingleton<ModuleManager>.Instance.windowManager.OpenWindow(WindowType.GameDataIndexWindow);
                }
            }
            // GameDataWindow is closed after the next window opens, whichever Type branch ran.
            MonoSingleton<ModuleManager>.Instance.windowManager.CloseWindow(WindowType.GameDataWindow);
        }
        else
        {
            // Without power this screen is not closed; only PowerNotEnoughWindow is opened.
            MonoSingleton<ModuleManager>.Instance.windowManager.OpenWindow(WindowType.PowerNotEnoughWindow);
        }
    }

    public void GotoHome()
    {
        // Closes this screen, the see-picture first and index windows and GameDataWindow, then
        // requests an interstitial; no window is opened in their place.
        MonoSingleton<ModuleManager>.Instance.windowManager.CloseWindow(selfType);
        MonoSingleton<ModuleManager>.Instance.windowManager.CloseWindow(WindowType.SeePictureFirstWindow);
        MonoSingleton<ModuleManager>.Instance.windowManager.CloseWindow(WindowType.SeePictureIndexWindow);
        MonoSingleton<ModuleManager>.Instance.windowManager.CloseWindow(WindowType.GameDataWindow);
        MonoSingleton<ModuleManager>.Instance.advManager.ShowInters();
    }
}

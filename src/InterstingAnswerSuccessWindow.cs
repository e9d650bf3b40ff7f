/*
 * Result screen for a correctly answered quiz question. Awake plays the opening animation and an
 * interstitial ad. Init stores the question and its index, then calls UpdateUI before Save, so the
 * title shows the breakthrough count as it was before this answer. Save advances progress and
 * awards coins only when the answered question is the furthest one reached. It always bumps
 * today's progress. The buttons either go back to the index, go home, or open the next question,
 * which costs power.
 */
using Game.View;
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class InterstingAnswerSuccessWindow : BaseWindow
{
    private InterestingQuestion interestingQuestion;
    private int index;
    public InterstingAnswerSuccessWindow()
    {
        this.selfType = WindowType.InterstingAnswerSuccessWindow;
        this.scenesType = ScenesType.None;
        this.resident = false;
        this.resName = "SuccessWindow/InterstingAnswerSuccessWindow";
    }

    public override void Update(float deltaTime)
    {
        base.Update(deltaTime);
    }
    protected override void Awake()
    {
        base.Awake();
        ModuleManager.Instance.animationManager.OpenWindowAnimation(Helper.TransformHelper.FindChildByName(transform,"BG"));
        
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

    public void Init(InterestingQuestion interestingQuestion,int index)
    {
        this.interestingQuestion = interestingQuestion;
        this.index = index;
        UpdateUI();
        Save();
    }

    private void Save()
    {
        // For the last question (index == Count - 1) this whole block is skipped, so there is no
        // clamp, no coin reward, no count change and no save here.
        if(index < Constants.InterestingQuestionList.InterestingQuestion.Count - 1)
        {
            // Clamps a stored count that exceeds the question total. For example, 12 with 10
            // questions becomes 10.
            if (Constants.gameData.InterestingQuestionBreakThroughCount >= Constants.InterestingQuestionList.InterestingQuestion.Count)
            {
                Constants.gameData.InterestingQuestionBreakThroughCount = Constants.InterestingQuestionList.InterestingQuestion.Count;
            }
            // Rewards only the newest unlocked question. With a count of 5, answering index 4 adds
            // coins and raises the count to 6, while replaying index 2 changes nothing.
            if (index + 1 == Constants.gameData.InterestingQuestionBreakThroughCount)
            {
                Constants.gameData.coin += Constants.GameBreakthroughList.GameBreakthrough[(int)CrossType.InterstingAnswer].RewardCoins;
                Constants.gameData.InterestingQuestionBreakThroughCount++;
            }
            ModuleManager.Instance.iOManager.SaveGameData();
        }
        // The dispatch runs even when nothing changed, so the gameData listeners refresh their
        // counters either way.
        ModuleManager.Instance.gameDataEvent.Dispatch(EventId.gameData);

        // Today's progress counts every correct answer, replays included. It is written out before
        // the TodayProgress event is dispatched.
        Constants.todayProgress.interstingAnswerProgress++;
        ModuleManager.Instance.dailyTaskManager.WriteDailyTask();
        ModuleManager.Instance.gameDataEvent.Dispatch(EventId.TodayProgress);
    }

    private void UpdateUI()
    {
        // Because Init calls UpdateUI before Save, this shows the count from before any increment.
        Helper.TransformHelper.FindChildByName(transform, "TittleText").GetComponent<Text>().text = string.Format("答对了<color=orange>{0}</color>题", Constants.gameData.InterestingQuestionBreakThroughCount);
        Helper.TransformHelper.FindChildByName(transform, "CoinText").GetComponent<Text>().text = "+ " + Constants.GameBreakthroughList.GameBreakthrough[(int)CrossType.InterstingAnswer].RewardCoins;
        // There is no question after the last one, so the next button is hidden there.
        if(index == Constants.InterestingQuestionList.InterestingQuestion.Count - 1)
        {
            Helper.TransformHelper.FindChildByName(transform, "NextBtn").gameObject.SetActive(false);
        }

        // The currency bar window is opened alongside this one, and Back, Home and Next each close
        // it again.
        ModuleManager.Instance.windowManager.OpenWindow(WindowType.GameDataWindow);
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
                    ModuleManager.Instance.windowManager.CloseWindow(selfType);
                    ModuleManager.Instance.windowManager.CloseWindow(WindowType.GameDataWindow);
                    ModuleManager.Instance.windowManager.OpenWindow(WindowType.GameDataIndexWindow);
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
        // Moving on costs power. Without power, this window stays open and the power-shortage
        // window opens.
        if(Constants.gameData.power > 0)
        {
            ModuleManager.Instance.windowManager.CloseWindow(selfType);
            // This window is already closed at this point. When index is the last question,
            // nothing else opens and GameDataWindow stays open.
            if (index + 1 < Constants.InterestingQuestionList.InterestingQuestion.Count)
            {
                InterstingAnswerWindow window = (InterstingAnswerWindow)ModuleManager.Instance.windowManager.OpenWindow(WindowType.InterstingAnswerWindow);
                // The default isDeletePower charges power for the next question as it opens.
                window.Init(index + 1);
                ModuleManager.Instance.windowManager.CloseWindow(WindowType.GameDataWindow);
            }
        }
        else
        {
            ModuleManager.Instance.windowManager.OpenWindow(WindowType.PowerNotEnoughWindow);
        }
    }


    /// <summary>
    /// Closes this screen, the quiz's index window and the currency bar together, then shows an
    /// interstitial ad.
    /// </summary>
    public void GotoHome()
    {
        ModuleManager.Instance.windowManager.CloseWindow(selfType);
        ModuleManager.Instance.windowManager.CloseWindow(WindowType.InterstingAnswerIndexWindow);
        ModuleManager.Instance.windowManager.CloseWindow(WindowType.GameDataWindow);
        ModuleManager.Instance.advManager.ShowInters();
    }
}

/*
 * Shows the win popup for a spell level, records the win and sends the player onward. Init must
 * run first. UpdateUI fills the texts from the puzzle and the progress count. Save then awards
 * coins and advances the count when this was the newest level, saves, and bumps today's progress.
 * Because UpdateUI runs first, the title shows the count from before this win is saved. Back
 * returns to the chapter list, Next opens the following level, and Home closes the spell windows.
 */
using Game.View;
using Helper;
using UnityEngine;
using UnityEngine.UI;

public class SpellSuccessWindow : BaseWindow
{
    private StrongestSpelling currentStrongSpelling;
    private int index;

    public SpellSuccessWindow()
    {
        this.selfType = WindowType.SpellSuccessWindow;
        this.scenesType = ScenesType.None;
        this.resident = false;
        this.resName = "SuccessWindow/SuccessWindow";
    }

    public override void Update(float deltaTime)
    {
        base.Update(deltaTime);
    }

    protected override void Awake()
    {
        base.Awake();
        ModuleManager.Instance.animationManager.OpenWindowAnimation(TransformHelper.FindChildByName(transform, "BG"));
        // An interstitial ad is requested each time this window's Awake runs.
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

    public void Init(StrongestSpelling currentStrongSpelling, int index)
    {
        this.currentStrongSpelling = currentStrongSpelling;
        this.index = index;
        UpdateUI();
        Save();
    }

    private void Save()
    {
        // Progress, coins and saving are handled only below the last entry; winning the last level
        // skips them and only updates today's progress.
        if (index < Constants.StrongestSpelList.StrongestSpelling.Count - 1)
        {
            // Clamps the count to the list size, so a count of 35 becomes 30 for a 30-entry list.
            if (Constants.gameData.spellBreakThroughCount >= Constants.StrongestSpelList.StrongestSpelling.Count)
            {
                Constants.gameData.spellBreakThroughCount = Constants.StrongestSpelList.StrongestSpelling.Count;
            }

            // Rewards only the newest level: with a count of 10, winning index 9 adds the coin
            // reward and raises the count to 11, while replaying index 3 changes nothing here.
            if (index + 1 == Constants.gameData.spellBreakThroughCount)
            {
                Constants.gameData.coin += Constants.GameBreakthroughList.GameBreakthrough[(int)CrossType.Spell].RewardCoins;
                Constants.gameData.spellBreakThroughCount++;
            }

            ModuleManager.Instance.iOManager.SaveGameData();
        }

        // Runs on every win, replays and the last level included, then dispatches both data
        // events.
        Constants.todayProgress.spellProgress++;
        ModuleManager.Instance.dailyTaskManager.WriteDailyTask();
        ModuleManager.Instance.gameDataEvent.Dispatch(EventId.TodayProgress);
        ModuleManager.Instance.gameDataEvent.Dispatch(EventId.gameData);
    }

    private void UpdateUI()
    {
        TransformHelper.FindChildByName(transform, "Tittle").GetComponent<Text>().text =
            $"你已经掌握了{Constants.gameData.spellBreakThroughCount}个汉字";
        TransformHelper.FindChildByName(transform, "ConteText").GetComponent<Text>().text = currentStrongSpelling.Answer;
        TransformHelper.FindChildByName(transform, "PhraseText").GetComponent<Text>().text =
            currentStrongSpelling.Phrase;
        TransformHelper.FindChildByName(transform, "CoinText").GetComponent<Text>().text =
            "+ " + Constants.GameBreakthroughList.GameBreakthrough[(int)CrossType.Spell].RewardCoins;
        // The last level has no following level, so its Next button is hidden.
        if (index == Constants.StrongestSpelList.StrongestSpelling.Count - 1)
        {
            TransformHelper.FindChildByName(transform, "NextBtn").gameObject.SetActive(false);
        }

        // GameDataWindow is opened here and is closed by the Back, Next and Home paths.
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
                    ((GameDataIndexWindow)ModuleManager.Instance.windowManager.OpenWindow(WindowType.GameDataIndexWindow)).Init("最强拼字");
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
        // Starting the next level needs power above zero; otherwise the popup stays open and the
        // low-power window opens.
        if (Constants.gameData.power > 0)
        {
            ModuleManager.Instance.windowManager.CloseWindow(selfType);
            // At the last index the popup closes without opening another level; UpdateUI has
            // already hidden Next for that case.
            if (index + 1 < Constants.StrongestSpelList.StrongestSpelling.Count)
            {
                ((SpellWindow)ModuleManager.Instance.windowManager.OpenWindow(WindowType.SpellWindow)).Init(index + 1, true);
                ModuleManager.Instance.windowManager.CloseWindow(WindowType.GameDataWindow);
            }
        }
        else
        {
            ModuleManager.Instance.windowManager.OpenWindow(WindowType.PowerNotEnoughWindow);
        }
    }

    /// <summary>
    /// Closes the popup, the chapter screen and GameDataWindow, then requests an ad.
    /// </summary>
    public void GotoHome()
    {
        ModuleManager.Instance.windowManager.CloseWindow(selfType);
        ModuleManager.Instance.windowManager.CloseWindow(WindowType.SpellIndexWindow);
        ModuleManager.Instance.windowManager.CloseWindow(WindowType.GameDataWindow);
        ModuleManager.Instance.advManager.ShowInters();
    }
}

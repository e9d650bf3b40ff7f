/*
 * Shows a reward popup and credits the reward immediately. Init reveals a panel for each non-zero
 * amount among coins, power, jumps and hints, adds each amount to gameData, then saves and
 * broadcasts the change. Callers such as the hint-purchase window open this window and call Init
 * once. The back button closes the popup and fires the LiteratacyPintuGOActive event one last
 * time.
 */
using Game.View;
using Helper;
using UnityEngine;
using UnityEngine.UI;

public class RewardWindow : BaseWindow
{
    public RewardWindow()
    {
        selfType = WindowType.RewardWindow;
        scenesType = ScenesType.Tips;
        resident = false;
        resName = "TreasureBoxWindow/RewardWindow";
    }

    /// <summary>
    /// Unlike the daily-task popup, this Init changes gameData directly. Calling it twice would
    /// credit the same reward twice.
    /// </summary>
    public void Init(PropReward propReward)
    {

        if (propReward.coinCount != 0)
        {
            transform.FindChildByName("Coin").gameObject.SetActive(true);
            transform.FindChildByName("Coin").FindChildByName("CoinText").GetComponent<Text>().text = "+" + propReward.coinCount.ToString();
            Constants.gameData.coin += propReward.coinCount;
        }
        if (propReward.powerCount != 0)
        {
            transform.FindChildByName("Power").gameObject.SetActive(true);
            transform.FindChildByName("Power").FindChildByName("PowerText").GetComponent<Text>().text = "+" + propReward.powerCount.ToString();

            Constants.gameData.power += propReward.powerCount;

            // Reaching or passing maxPower stops the power regeneration timer. The value itself is
            // left uncapped.
            if (Constants.gameData.power >= Constants.maxPower)
            {
                ModuleManager.Instance.powerTimer.StopTime();
            }
        }
        if (propReward.jumpCount != 0)
        {
            transform.FindChildByName("Jump").gameObject.SetActive(true);
            transform.FindChildByName("Jump").FindChildByName("JumpText").GetComponent<Text>().text = "+" + propReward.jumpCount.ToString();
            Constants.gameData.jumps += propReward.jumpCount;
        }
        if (propReward.tipsCount != 0)
        {
            transform.FindChildByName("Tips").gameObject.SetActive(true);
            transform.FindChildByName("Tips").FindChildByName("TipsText").GetComponent<Text>().text = "+" + propReward.tipsCount.ToString();
            Constants.gameData.tips += propReward.tipsCount;
        }

        // A single save and broadcast covers all four reward kinds once every addition is done.
        ModuleManager.Instance.iOManager.SaveGameData();
        ModuleManager.Instance.gameDataEvent.Dispatch(EventId.gameData);
        ModuleManager.Instance.gameDataEvent.Dispatch(EventId.PowerTimer);
    }
    public override void Update(float deltaTime)
    {
        base.Update(deltaTime);

    }
    protected override void Awake()
    {
        base.Awake();
        ModuleManager.Instance.animationManager.OpenWindowAnimation(transform.FindChildByName("BG"));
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
                    // Dispatches LiteratacyPintuGOActive, then removes every listener for it.
                    // Whoever registered for that event is notified once and must register again
                    // to hear it next time.
                    ModuleManager.Instance.gameDataEvent.Dispatch(EventId.LiteratacyPintuGOActive);
                    ModuleManager.Instance.gameDataEvent.RemoveEventListener(EventId.LiteratacyPintuGOActive);
                });
            }
        }
    }
}

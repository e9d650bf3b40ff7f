/*
 * Shows the coins and power a finished daily task earns, and credits them only when the player
 * claims them. Init fills in the reward panels and keeps the reward and task for later. The
 * buttons wired in RegisterUIEvent read those stored values when clicked. The plain claim buttons
 * add the reward once, and the ad button adds it twice after a rewarded video succeeds. Every
 * claim path then caps the power timer, saves, refreshes listeners and closes the window.
 */
using System.Collections.Generic;
using Game.View;
using Helper;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

public class DailyTaskRewardWindow : BaseWindow
{
    /// <summary>
    /// Reward to grant on claim. It is read inside the button handlers, so Init must have run
    /// before any click.
    /// </summary>
    private PropReward propReward;
    /// <summary>
    /// Task whose Content is sent with the claim analytics event.
    /// </summary>
    private DailyTask dailyTask;

    public DailyTaskRewardWindow()
    {
        selfType = WindowType.DailyTaskRewardWindow;
        scenesType = ScenesType.Tips;
        resident = false;
        resName = "TreasureBoxWindow/DailyTaskRewardWindow";
    }

    /// <summary>
    /// Only shows the reward here and does not change gameData. Coins and power are added later, by
    /// whichever button the player presses.
    /// </summary>
    public void Init(PropReward propReward, DailyTask dailyTask)
    {
        this.propReward = propReward;
        this.dailyTask = dailyTask;
        // A panel stays in its prefab state unless its amount is non-zero. For example, coinCount
        // 50 turns on "Coin" and shows "+50".
        if (propReward.coinCount != 0)
        {
            transform.FindChildByName("Coin").gameObject.SetActive(true);
            transform.FindChildByName("Coin").FindChildByName("CoinText").GetComponent<Text>().text = "+" + propReward.coinCount.ToString();
        }
        if (propReward.powerCount != 0)
        {
            transform.FindChildByName("Power").gameObject.SetActive(true);
            transform.FindChildByName("Power").FindChildByName("PowerText").GetComponent<Text>().text = "+" + propReward.powerCount.ToString();
        }
        // Saves and broadcasts gameData and PowerTimer even though no values changed yet, so
        // listeners redraw as soon as the window opens.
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
        // Buttons are matched by GameObject name. A button whose name matches none of these gets
        // no handler.
        for (int i = 0; i < buttonList.Length; i++)
        {
            if (buttonList[i].name == "BackBtn")
            {
                // BackBtn claims the single reward exactly like RightBtn, and its analytics event
                // also reports the button as "Right".
                buttonList[i].onClick.AddListener(() =>
                {
                    Dictionary<string, string> dictionary = new Dictionary<string, string>();
                    dictionary.Add("task_event_click", dailyTask.Content);
                    dictionary.Add("task_element_button", "Right");
                    ModuleManager.Instance.uploadEventManager.UploadEvent("task_receive_click", dictionary);
                    Constants.gameData.coin += propReward.coinCount;
                    Constants.gameData.power += propReward.powerCount;
                    // When power reaches or passes maxPower, the regeneration timer stops. Power
                    // is not clamped, so it can go above the maximum.
                    if (Constants.gameData.power >= Constants.maxPower)
                    {
                         ModuleManager.Instance.powerTimer.StopTime();
                    }
                    // The save comes before the close, so the new totals are stored even if
                    // closing tears down the window.
                    ModuleManager.Instance.iOManager.SaveGameData();
                    ModuleManager.Instance.gameDataEvent.Dispatch(EventId.gameData);
                    ModuleManager.Instance.gameDataEvent.Dispatch(EventId.PowerTimer);
                    ModuleManager.Instance.windowManager.CloseWindow(selfType);
                });
            }
            else if (buttonList[i].name == "RightBtn")
            {
                buttonList[i].onClick.AddListener(() =>
                {
                    Dictionary<string, string> dictionary = new Dictionary<string, string>();
                    dictionary.Add("task_event_click", dailyTask.Content);
                    dictionary.Add("task_element_button", "Right");
                    ModuleManager.Instance.uploadEventManager.UploadEvent("task_receive_click", dictionary);
                    Constants.gameData.coin += propReward.coinCount;
                    Constants.gameData.power += propReward.powerCount;
                    if (Constants.gameData.power >= Constants.maxPower)
                    {
                        ModuleManager.Instance.powerTimer.StopTime();
                    }
                    ModuleManager.Instance.iOManager.SaveGameData();
                    ModuleManager.Instance.gameDataEvent.Dispatch(EventId.gameData);
                    ModuleManager.Instance.gameDataEvent.Dispatch(EventId.PowerTimer);
                    ModuleManager.Instance.windowManager.CloseWindow(selfType);
                });
            }
            else if (buttonList[i].name == "AdBtn")
            {
                buttonList[i].onClick.AddListener(() =>
                {
                    // Starts the video first, then swaps in the success handler. Removing any
                    // earlier RewardSuccess listener first means repeated clicks leave only one
                    // handler, so the reward is credited once per success.
                    ModuleManager.Instance.advManager.ShowVideo();
                    ModuleManager.Instance.adEvent.RemoveEventListener(AdEventId.RewardSuccess);
                    ModuleManager.Instance.adEvent.AddEventListener(AdEventId.RewardSuccess, (value) =>
                    {
                        Dictionary<string, string> dictionary = new Dictionary<string, string>();
                        dictionary.Add("task_event_click", dailyTask.Content);
                        dictionary.Add("task_element_button", "Double");
                        ModuleManager.Instance.uploadEventManager.UploadEvent("task_receive_click", dictionary);
                        // The ad path doubles both amounts. For example, 50 coins and 3 power
                        // become +100 coins and +6 power.
                        Constants.gameData.coin += propReward.coinCount * 2;
                        Constants.gameData.power += propReward.powerCount * 2;
                        if (Constants.gameData.power >= Constants.maxPower)
                        {
                            ModuleManager.Instance.powerTimer.StopTime();
                        }
                        ModuleManager.Instance.iOManager.SaveGameData();
                        ModuleManager.Instance.gameDataEvent.Dispatch(EventId.gameData);
                        ModuleManager.Instance.gameDataEvent.Dispatch(EventId.PowerTimer);
                        ModuleManager.Instance.windowManager.CloseWindow(selfType);
                    });
                });
            }
        }
        // The ad button is shown or hidden by the ad manager's isOpenAdv flag, whatever buttons
        // were wired above.
        transform.FindChildByName("AdBtn").gameObject.SetActive(ModuleManager.Instance.advManager.isOpenAdv);
    }
}

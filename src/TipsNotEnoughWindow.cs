/*
 * Offers hints when the player has run out, paid for either by a rewarded video or by coins. Once
 * the buttons are wired, Init reads the price and hint amount from the first props config entry
 * and shows the amount. Both purchase paths close this window and open RewardWindow, whose Init
 * credits the hints and saves. The back button closes the window and fires LiteratacyPintuGOActive
 * one last time.
 */
using Game.View;
using Helper;
using UnityEngine;
using UnityEngine.UI;

public class TipsNotEnoughWindow : BaseWindow
{
    /// <summary>
    /// Coin price of the hint pack. The starting 200 is replaced by PropsConfig[0].Price when Init
    /// runs.
    /// </summary>
    private int coin = 200;
    /// <summary>
    /// Number of hints granted per purchase. The starting 5 is replaced by PropsConfig[0].Count
    /// when Init runs.
    /// </summary>
    private int reward = 5;
    public TipsNotEnoughWindow()
    {
        selfType = WindowType.TipsNotEnoughWindow;
        scenesType = ScenesType.Tips;
        resident = false;
        resName = "NotEnoughWindow/TipsNotEnoughWindow";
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
            if (buttonList[i].name == "AdvBtn")
            {
                buttonList[i].onClick.AddListener(() =>
                {
                    ModuleManager.Instance.advManager.ShowVideo();
                    // Any earlier RewardSuccess listener is removed before adding, so a single
                    // success grants the hints only once.
                    ModuleManager.Instance.adEvent.RemoveEventListener(AdEventId.RewardSuccess);
                    ModuleManager.Instance.adEvent.AddEventListener(AdEventId.RewardSuccess, (value) =>
                    {
                        ModuleManager.Instance.windowManager.CloseWindow(selfType);
                        RewardWindow rewardWindow = (RewardWindow)ModuleManager.Instance.windowManager.OpenWindow(WindowType.RewardWindow);
                        // This window only sets tipsCount. RewardWindow.Init adds the hints to
                        // gameData and saves them.
                        rewardWindow.Init(new PropReward()
                        {
                            tipsCount = reward
                        });
                    });
                });
            }
            else if (buttonList[i].name == "CoinBtn")
            {
                buttonList[i].onClick.AddListener(() =>
                {
                    // A balance exactly equal to the price is enough. For example, 200 coins buy a
                    // 200-coin pack and leave 0.
                    if (Constants.gameData.coin >= coin)
                    {
                        // The coins are taken and saved before the reward window opens, which then
                        // saves again once the hints are added.
                        Constants.gameData.coin -= coin;
                        ModuleManager.Instance.iOManager.SaveGameData();
                        ModuleManager.Instance.gameDataEvent.Dispatch(EventId.gameData);
                        ModuleManager.Instance.windowManager.CloseWindow(selfType);
                        RewardWindow rewardWindow = (RewardWindow)ModuleManager.Instance.windowManager.OpenWindow(WindowType.RewardWindow);
                        rewardWindow.Init(new PropReward()
                        {
                            tipsCount = reward
                        });
                    }
                    else
                    {
                        // If the player cannot afford it, a coin-shortage window opens on top and
                        // this window stays open.
                        ModuleManager.Instance.windowManager.OpenWindow(WindowType.CoinNotEnoughTipsWindow);
                    }

                });
            }
            else if (buttonList[i].name == "BackBtn")
            {
                buttonList[i].onClick.AddListener(() =>
                {
                    ModuleManager.Instance.windowManager.CloseWindow(selfType);
                    ModuleManager.Instance.gameDataEvent.Dispatch(EventId.LiteratacyPintuGOActive);
                    // As in RewardWindow, the event listeners are notified and then all removed.
                    ModuleManager.Instance.gameDataEvent.RemoveEventListener(EventId.LiteratacyPintuGOActive);
                });
            }

        }
        // Init runs after the handlers are attached. The handlers read coin and reward when
        // clicked, so they see the configured values.
        Init();
    }

    private void Init()
    {
        // Uses PropsConfig entry 0 for both the price and the hint amount.
        coin = Constants.PropsConfigList.PropsConfig[0].Price;
        reward = Constants.PropsConfigList.PropsConfig[0].Count;
        transform.FindChildByName("Count").GetComponent<Text>().text = string.Format("{0}",reward);
        transform.FindChildByName("AdvBtn").gameObject.SetActive(ModuleManager.Instance.advManager.isOpenAdv);
    }
}

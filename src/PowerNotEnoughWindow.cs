/*
 * Offers power when the player runs out, either for a rewarded video or for coins, and both paths
 * end in a RewardWindow with powerCount. Init, run at the end of RegisterUIEvent, loads the coin
 * price and amount from PropsConfig[2] into coin and reward. It also writes watchVideoRewardPower
 * to the "Count" label and hides the ad button when ads are off. The back button closes the window
 * and calls ShowNative.
 */
using DG.Tweening;
using Game.View;
using Helper;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 体力不足弹窗
/// </summary>
public class PowerNotEnoughWindow : BaseWindow
{
    /// <summary>
    ///类型 
    /// </summary>
    public PowerNotEnoughWindow()
    {
        selfType = WindowType.PowerNotEnoughWindow;
        scenesType = ScenesType.Tips;
        resident = false;
        resName = "NotEnoughWindow/PowerNotEnoughWindow";
    }

    public override void Update(float deltaTime)
    {
        base.Update(deltaTime);
    }
    protected override void Awake()
    {
        base.Awake();
        MonoSingleton<ModuleManager>.Instance.animationManager.OpenWindowAnimation(TransformHelper.FindChildByName(transform, "BG"));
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
    /// These defaults are replaced by Init from PropsConfig[2] before any click handler reads them.
    /// </summary>
    private int coin = 200;
    private int reward = 5;

    /// <summary>
    /// 注册事件
    /// </summary>
    protected override void RegisterUIEvent()
    {
        base.RegisterUIEvent();

        for (int i = 0; i < buttonList.Length; i++)
        {
            //观看广告
            if (buttonList[i].name == "AdvBtn")
            {
                // The video path grants watchVideoRewardPower from game data, while the coin path
                // grants the configured reward, so the two amounts can differ.
                buttonList[i].onClick.AddListener(() =>
                {
                    MonoSingleton<ModuleManager>.Instance.advManager.ShowVideo();
                    MonoSingleton<ModuleManager>.Instance.adEvent.RemoveEventListener(AdEventId.RewardSuccess);
                    MonoSingleton<ModuleManager>.Instance.adEvent.AddEventListener(AdEventId.RewardSuccess, (value) =>
                    {
                        MonoSingleton<ModuleManager>.Instance.windowManager.CloseWindow(selfType);
                        RewardWindow window = (RewardWindow)MonoSingleton<ModuleManager>.Instance.windowManager.OpenWindow(WindowType.RewardWindow);
                        window.Init(new PropReward { powerCount = Constants.gameData.watchVideoRewardPower});
                    });

                });
            }
            //金币购买
            else if (buttonList[i].name == "CoinBtn")
            {
                buttonList[i].onClick.AddListener(() =>
                {
                    // With a price of 200 and 180 coins, the tips window opens and the balance
                    // stays untouched. With 300 coins, the balance becomes 100 and is saved and
                    // broadcast, then this window closes and the reward window opens.
                    if (Constants.gameData.coin >= coin)
                    {
                        Constants.gameData.coin -= coin;
                        MonoSingleton<ModuleManager>.Instance.iOManager.SaveGameData();
                        MonoSingleton<ModuleManager>.Instance.gameDataEvent.Dispatch(EventId.gameData);
                        MonoSingleton<ModuleManager>.Instance.windowManager.CloseWindow(selfType);
                        RewardWindow window = (RewardWindow)MonoSingleton<ModuleManager>.Instance.windowManager.OpenWindow(WindowType.RewardWindow);
                        window.Init(new PropReward { powerCount = reward });
                    }
                    else
                    {
                        MonoSingleton<ModuleManager>.Instance.windowManager.OpenWindow(WindowType.CoinNotEnoughTipsWindow);
                    }
                });
            }
            //返回
            else if (buttonList[i].name == "BackBtn")
            {
                buttonList[i].onClick.AddListener(() =>
                {
                    MonoSingleton<ModuleManager>.Instance.windowManager.CloseWindow(selfType);
                    MonoSingleton<ModuleManager>.Instance.advManager.ShowNative();
                });
            }
        }
        Init();
    }
    private void Init()
    {
        // This window uses index 2 of PropsConfig, while JumpNotEnoughWindow uses index 1.
        coin = Constants.PropsConfigList.PropsConfig[2].Price;
        reward = Constants.PropsConfigList.PropsConfig[2].Count;
        // The label shows the video reward amount, not the reward field used by the coin button.
        TransformHelper.FindChildByName(transform, "Count").GetComponent<Text>().text = string.Format("{0}", Constants.gameData.watchVideoRewardPower);
        TransformHelper.FindChildByName(transform, "AdvBtn").gameObject.SetActive(MonoSingleton<ModuleManager>.Instance.advManager.isOpenAdv);
    }
}

/*
 * Lets the player get more skips, either by watching a rewarded video or by paying coins, and both
 * paths end in a RewardWindow that carries jumpCount. Init, at the end of RegisterUIEvent, loads
 * the price and amount from PropsConfig[1] into coin and reward. The click handlers read those
 * fields at click time, so they use the configured values rather than the 200 and 5 initializers.
 * Init also hides the ad button when ads are off.
 */
using DG.Tweening;
using Game.View;
using Helper;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 跳过不足弹窗
/// </summary>
public class JumpNotEnoughWindow : BaseWindow
{
    /// <summary>
    ///类型 
    /// </summary>
    public JumpNotEnoughWindow()
    {
        selfType = WindowType.JumpNotEnoughWindow;
        scenesType = ScenesType.Tips;
        resident = false;
        resName = "NotEnoughWindow/JumpNotEnoughWindow";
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
    /// These are placeholder defaults; Init overwrites both before any button can be clicked.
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
                // The reward is handed out in the RewardSuccess callback, not when ShowVideo
                // returns. It uses the same reward field as the coin purchase.
                buttonList[i].onClick.AddListener(() =>
                {
                    MonoSingleton<ModuleManager>.Instance.advManager.ShowVideo();
                    MonoSingleton<ModuleManager>.Instance.adEvent.RemoveEventListener(AdEventId.RewardSuccess);
                    MonoSingleton<ModuleManager>.Instance.adEvent.AddEventListener(AdEventId.RewardSuccess, (value) =>
                    {
                        MonoSingleton<ModuleManager>.Instance.windowManager.CloseWindow(selfType);
                        RewardWindow window = (RewardWindow)MonoSingleton<ModuleManager>.Instance.windowManager.OpenWindow(WindowType.RewardWindow);
                        window.Init(new PropReward { jumpCount = reward });
                    });

                });
            }
            //金币购买
            else if (buttonList[i].name == "CoinBtn")
            {
                buttonList[i].onClick.AddListener(() =>
                {
                    // With a price of 200 and a balance of 150, the check fails, nothing is
                    // deducted, and only the coin-shortage tips window opens on top of this one.
                    // With a balance of 250, the balance drops to 50 and is saved and broadcast
                    // via EventId.gameData before this window closes and the reward window opens.
                    if (Constants.gameData.coin >= coin)
                    {
                        Constants.gameData.coin -= coin;
                        MonoSingleton<ModuleManager>.Instance.iOManager.SaveGameData();
                        MonoSingleton<ModuleManager>.Instance.gameDataEvent.Dispatch(EventId.gameData);
                        MonoSingleton<ModuleManager>.Instance.windowManager.CloseWindow(selfType);
                        RewardWindow window = (RewardWindow)MonoSingleton<ModuleManager>.Instance.windowManager.OpenWindow(WindowType.RewardWindow);
                        window.Init(new PropReward { jumpCount = reward });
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
                });
            }
        }
        Init();
    }
    private void Init()
    {
        // This window prices itself from index 1 of PropsConfig; the list is filled from initValue
        // during splash loading.
        coin = Constants.PropsConfigList.PropsConfig[1].Price;
        reward = Constants.PropsConfigList.PropsConfig[1].Count;
        TransformHelper.FindChildByName(transform, "Count").GetComponent<Text>().text = string.Format("{0}",reward);
        TransformHelper.FindChildByName(transform, "AdvBtn").gameObject.SetActive(MonoSingleton<ModuleManager>.Instance.advManager.isOpenAdv);
    }
}

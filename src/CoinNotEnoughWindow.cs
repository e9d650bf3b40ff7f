/*
 * Offers coins for watching a rewarded video when the player cannot afford something.
 * RegisterUIEvent wires the buttons by their object names, then Init writes the reward amount into
 * the "Count" label. The ad button grants the reward only inside the RewardSuccess callback: it
 * closes this window and opens a RewardWindow initialized with watchVideoRewardCoin. The other two
 * buttons close the window, and the back button also calls ShowNative.
 */
using DG.Tweening;
using Game.View;
using Helper;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 金币不足弹窗
/// </summary>
public class CoinNotEnoughWindow : BaseWindow
{
    /// <summary>
    ///类型 
    /// </summary>
    public CoinNotEnoughWindow()
    {
        // Every click handler below passes selfType to CloseWindow, so closing always targets this
        // window's own type.
        selfType = WindowType.CoinNotEnoughWindow;
        scenesType = ScenesType.Tips;
        resident = false;
        resName = "NotEnoughWindow/CoinNotEnoughWindow";
    }

    public override void Update(float deltaTime)
    {
        base.Update(deltaTime);
    }
    protected override void Awake()
    {
        base.Awake();
        // The open animation targets the child named "BG" rather than the window root.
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
                // Clicking only starts the video. The RewardSuccess listener is removed and a new
                // one added, and the coins reach the RewardWindow only when that event fires.
                buttonList[i].onClick.AddListener(() =>
                {
                    MonoSingleton<ModuleManager>.Instance.advManager.ShowVideo();
                    MonoSingleton<ModuleManager>.Instance.adEvent.RemoveEventListener(AdEventId.RewardSuccess);
                    MonoSingleton<ModuleManager>.Instance.adEvent.AddEventListener(AdEventId.RewardSuccess, (value) =>
                    {
                        MonoSingleton<ModuleManager>.Instance.windowManager.CloseWindow(selfType);
                        RewardWindow window = (RewardWindow)MonoSingleton<ModuleManager>.Instance.windowManager.OpenWindow(WindowType.RewardWindow);
                        window.Init(new PropReward { coinCount = Constants.gameData.watchVideoRewardCoin });
                    });

                });
            }
            //不看广告
            else if (buttonList[i].name == "NoWatchBtn")
            {
                buttonList[i].onClick.AddListener(() =>
                {
                    MonoSingleton<ModuleManager>.Instance.windowManager.CloseWindow(selfType);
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
        // Init runs after the buttons are wired, so the label shows the current
        // watchVideoRewardCoin value from the loaded game data, for example 50 if the save holds
        // 50.
        Init();
    }


    private void Init()
    {
        TransformHelper.FindChildByName(transform, "Count").GetComponent<Text>().text = string.Format("{0}",Constants.gameData.watchVideoRewardCoin);
    }

}

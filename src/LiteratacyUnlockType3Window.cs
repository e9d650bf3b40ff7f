/*
 * Gates the third literacy practice type behind either a coin payment or a number of rewarded
 * videos, both read from GameUnlock[index]. Either path sets literatacyType3Unlock, saves,
 * broadcasts EventId.gameData and sets LiteracyPracticeType to 3. It then opens
 * LiteracyPracticeIndexWindow with the Type3 list and closes this window. The video path counts
 * down advCount across rewards and unlocks only when it reaches zero. The coin path falls back to
 * a shortage window chosen by whether ads are enabled.
 */
using DG.Tweening;
using Game.View;
using Helper;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 识字练习解锁界面3
/// </summary>
public class LiteratacyUnlockType3Window : BaseWindow
{
    /// <summary>
    /// This fixed position in GameUnlockList.GameUnlock supplies both the coin price and the video
    /// count.
    /// </summary>
    private const int index = 1;
    /// <summary>
    /// Holds the videos remaining before the unlock; RegisterUIEvent replaces the initial 2 with
    /// VideoViews.
    /// </summary>
    private int advCount = 2;
    /// <summary>
    ///类型 
    /// </summary>
    public LiteratacyUnlockType3Window()
    {
        selfType = WindowType.LiteratacyUnlockType3Window;
        scenesType = ScenesType.Tips;
        resident = false;
        resName = "LiteracyPracticeWindow/LiteratacyUnlockType3Window";
    }

    public override void Update(float deltaTime)
    {
        base.Update(deltaTime);
    }

    protected override void Awake()
    {
        base.Awake();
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
        // Unlike the shortage windows, this window runs its open animation from OnEnable.
        MonoSingleton<ModuleManager>.Instance.animationManager.OpenWindowAnimation(TransformHelper.FindChildByName(transform, "BG"));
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
        advCount = Constants.GameUnlockList.GameUnlock[index].VideoViews;
        for (int i = 0; i < buttonList.Length; i++)
        {
            //返回
            if (buttonList[i].name == "BackBtn")
            {
                buttonList[i].onClick.AddListener(() =>
                {
                    MonoSingleton<ModuleManager>.Instance.windowManager.CloseWindow(selfType);
                });
            }
            //金币解锁
            else if (buttonList[i].name == "CoinBtn")
            {
                buttonList[i].onClick.AddListener(() =>
                {
                    // The price is read at click time. For example, with a price of 300 and 250
                    // coins, the player goes to CoinNotEnoughWindow if ads are on, otherwise to
                    // the tips window, and nothing is spent.
                    if (Constants.gameData.coin >= Constants.GameUnlockList.GameUnlock[index].UnlockGoldCoins)
                    {
                        // The analytics event is uploaded before the coins are taken, and only on
                        // the paid path.
                        Dictionary<string, string> dic = new Dictionary<string, string>();
                        dic.Add("element_image_click", "幼小衔接");
                        MonoSingleton<ModuleManager>.Instance.uploadEventManager.UploadEvent("literacy_unlock_click", dic);
                        Constants.gameData.coin -= Constants.GameUnlockList.GameUnlock[index].UnlockGoldCoins;
                        Constants.gameData.literatacyType3Unlock = true;
                        MonoSingleton<ModuleManager>.Instance.iOManager.SaveGameData();
                        MonoSingleton<ModuleManager>.Instance.gameDataEvent.Dispatch(EventId.gameData);
                        Constants.LiteracyPracticeType = 3;
                        LiteracyPracticeIndexWindow window = (LiteracyPracticeIndexWindow)WindowManager.Instance.OpenWindow(WindowType.LiteracyPracticeIndexWindow);
                        window.Init(Constants.literacyPracticeList.Type3);
                        MonoSingleton<ModuleManager>.Instance.windowManager.CloseWindow(selfType);
                    }
                    else
                    {
                        if (MonoSingleton<ModuleManager>.Instance.advManager.isOpenAdv)
                        {
                            MonoSingleton<ModuleManager>.Instance.windowManager.OpenWindow(WindowType.CoinNotEnoughWindow);
                        }
                        else
                        {
                            MonoSingleton<ModuleManager>.Instance.windowManager.OpenWindow(WindowType.CoinNotEnoughTipsWindow);
                        }
                    }
                });
            }
            //视频解锁
            else if (buttonList[i].name == "AdvBtn")
            {
                buttonList[i].onClick.AddListener(() =>
                {
                    MonoSingleton<ModuleManager>.Instance.advManager.ShowVideo();
                    MonoSingleton<ModuleManager>.Instance.adEvent.RemoveEventListener(AdEventId.RewardSuccess);
                    // Each RewardSuccess callback counts one view through AdvAction; ShowVideo
                    // itself does not change the count.
                    MonoSingleton<ModuleManager>.Instance.adEvent.AddEventListener(AdEventId.RewardSuccess, (value) =>
                    {
                        AdvAction();
                    });
                });
            }
        }
        // When ads are off, the video button is hidden, leaving coins as the only unlock route.
        TransformHelper.FindChildByName(transform, "AdvBtn").gameObject.SetActive(MonoSingleton<ModuleManager>.Instance.advManager.isOpenAdv);
    }
    /// <summary>
    /// With VideoViews at 3, the label reads 2, then 1, then 0 across three rewards, and the unlock
    /// runs on the third. advCount lives in this window instance and is not written to game data.
    /// </summary>
    private void AdvAction()
    {
        advCount--;
        TransformHelper.FindChildByName(transform, "AdvText").GetComponent<Text>().text=string.Format("视频解锁({0})", advCount);
        if (advCount == 0)
        {
            Constants.gameData.literatacyType3Unlock = true;
            MonoSingleton<ModuleManager>.Instance.iOManager.SaveGameData();
            MonoSingleton<ModuleManager>.Instance.gameDataEvent.Dispatch(EventId.gameData);
            Constants.LiteracyPracticeType = 3;
            LiteracyPracticeIndexWindow window = (LiteracyPracticeIndexWindow)WindowManager.Instance.OpenWindow(WindowType.LiteracyPracticeIndexWindow);
            window.Init(Constants.literacyPracticeList.Type3);
            MonoSingleton<ModuleManager>.Instance.windowManager.CloseWindow(selfType);
        }
    }
}

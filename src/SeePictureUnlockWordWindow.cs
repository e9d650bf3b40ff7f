/*
 * Offers two ways to unlock the Word category (Type 3): paying UnlockGoldCoins or watching
 * VideoViews rewarded videos, both read from GameUnlock entry 0. A coin unlock also uploads a
 * knowledge_unlock_click event tagged Word. Both paths set seePictureUnlockWord, save, dispatch
 * gameData and set Constants.SeePictureType to 3. They then open SeePictureIndexWindow with the
 * Type3 list and close this popup. RegisterUIEvent loads advCount from the table, and AdvAction
 * decrements it per reward.
 */
using System.Collections.Generic;
using DG.Tweening;
using Game.View;
using Helper;
using UnityEngine;
using UnityEngine.UI;
using Game.Event;

public class SeePictureUnlockWordWindow : BaseWindow
{
    const int index = 0;
    /// <summary>
    /// Videos still needed before the unlock; the starting 2 is overwritten with the table value
    /// when RegisterUIEvent runs.
    /// </summary>
    int advCount = 2;
    public SeePictureUnlockWordWindow()
    {
        selfType = WindowType.SeePictureUnlockWordWindow;
        scenesType = ScenesType.Tips;
        resident = false;
        resName = "SeePictureWindow/SeePictureUnlockWordWindow"; //输入窗口资源名称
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
        // The open animation is triggered on every enable rather than in Awake.
        MonoSingleton<ModuleManager>.Instance.animationManager.OpenWindowAnimation(transform.FindChildByName("BG"));
    }

    protected override void OnRemoveListener()
    {
        base.OnRemoveListener();
    }

    protected override void RegisterUIEvent()
    {
        base.RegisterUIEvent();
        // The word unlock shares GameUnlock entry 0 with the animals unlock, so both cost the same
        // coins and videos.
        advCount = Constants.GameUnlockList.GameUnlock[0].VideoViews;
        for (int i = 0; i < buttonList.Length; i++)
        {
            if (buttonList[i].name == "BackBtn")
            {
                buttonList[i].onClick.AddListener(() =>
                {
                    MonoSingleton<ModuleManager>.Instance.windowManager.CloseWindow(selfType);
                });
            }
            else if (buttonList[i].name == "CoinBtn")
            {
                buttonList[i].onClick.AddListener(() =>
                {
                    // A player short of coins loses nothing and is routed to CoinNotEnoughWindow
                    // when adverts are on, otherwise to CoinNotEnoughTipsWindow.
                    if (Constants.gameData.coin >= Constants.GameUnlockList.GameUnlock[0].UnlockGoldCoins)
                    {
                        Dictionary<string, string> para = new Dictionary<string, string>();
                        para.Add("element_image_click", "Word");
                        MonoSingleton<ModuleManager>.Instance.uploadEventManager.UploadEvent("knowledge_unlock_click", para);
                        // Coins are deducted only after the analytics upload, and the flag is set
                        // before saving so both are stored together.
                        Constants.gameData.coin -= Constants.GameUnlockList.GameUnlock[0].UnlockGoldCoins;
                        Constants.gameData.seePictureUnlockWord = true;
                        MonoSingleton<ModuleManager>.Instance.iOManager.SaveGameData();
                        MonoSingleton<ModuleManager>.Instance.gameDataEvent.Dispatch(EventId.gameData);
                        // Type 3 selects the Word list for the index window that is opened and
                        // initialised next.
                        Constants.SeePictureType = 3;
                        ((SeePictureIndexWindow)MonoSingleton<WindowManager>.Instance.OpenWindow(WindowType.SeePictureIndexWindow))
                                .Init(Constants.seePicturesList.Type3);
                        MonoSingleton<ModuleManager>.Instance.windowManager.CloseWindow(selfType);
                    }
                    else
                    {
                        if (MonoSingleton<ModuleManager>.Instance.advManager.isOpenAdv)
                            MonoSingleton<ModuleManager>.Instance.windowManager.OpenWindow(WindowType.CoinNotEnoughWindow);
                        else
                            MonoSingleton<ModuleManager>.Instance.windowManager.OpenWindow(WindowType.CoinNotEnoughTipsWindow);
                    }
                });
            }
            else if (buttonList[i].name == "AdvBtn")
            {
                buttonList[i].onClick.AddListener(() =>
                {
                    MonoSingleton<ModuleManager>.Instance.advManager.ShowVideo();
                    // Only one RewardSuccess handler is kept, so pressing AdvBtn several times
                    // still counts one step per reward.
                    MonoSingleton<ModuleManager>.Instance.adEvent.RemoveEventListener(AdEventId.RewardSuccess);
                    MonoSingleton<ModuleManager>.Instance.adEvent.AddEventListener(AdEventId.RewardSuccess, (value) =>
                    {
                        AdvAction();
                    });
                });
            }

        }
        // The video button is shown only while adverts are enabled.
        transform.FindChildByName("AdvBtn").gameObject.SetActive(MonoSingleton<ModuleManager>.Instance.advManager.isOpenAdv);
    }

    void AdvAction()
    {
        // For example, with VideoViews of 3 the label reads 2, then 1, then 0, and the unlock
        // happens on the third reward.
        advCount--;
        transform.FindChildByName("AdvText").GetComponent<Text>().text = string.Format("视频解锁({0})", advCount);
        // The unlock needs advCount to hit exactly zero, and the video path never touches coins.
        if (advCount == 0)
        {
            Constants.gameData.seePictureUnlockWord = true;
            MonoSingleton<ModuleManager>.Instance.iOManager.SaveGameData();
            MonoSingleton<ModuleManager>.Instance.gameDataEvent.Dispatch(EventId.gameData);
            Constants.SeePictureType = 3;
            ((SeePictureIndexWindow)MonoSingleton<WindowManager>.Instance.OpenWindow(WindowType.SeePictureIndexWindow))
                   .Init(Constants.seePicturesList.Type3);
            MonoSingleton<ModuleManager>.Instance.windowManager.CloseWindow(selfType);
        }
    }
}

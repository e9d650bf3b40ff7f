/*
 * Unlock dialog for practice type 2, with two routes: pay the gold price of GameUnlockList entry
 * 1, or watch the number of rewarded videos that entry sets. Either route sets
 * gameData.literatacyType2Unlock, saves and broadcasts the data, and sets
 * Constants.LiteracyPracticeType to 2. It then opens LiteracyPracticeIndexWindow with the Type2
 * list and closes this dialog. The video button is shown only when advManager.isOpenAdv is true.
 */
using DG.Tweening;
using Game.Const;
using Game.View;
using Helper;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LiteratacyUnlockType2Window : BaseWindow
{
    /// <summary>
    /// Fixed index into GameUnlockList.GameUnlock; it selects this type's price and video count.
    /// </summary>
    private const int index = 1;
    /// <summary>
    /// Counts the videos left before the unlock; RegisterUIEvent replaces the initial 2 with
    /// VideoViews.
    /// </summary>
    private int advCount=2;

    public LiteratacyUnlockType2Window()
    {
        selfType = WindowType.LiteratacyUnlockType2Window;
        scenesType = ScenesType.Tips;
        resident = false;
        resName = "LiteracyPracticeWindow/LiteratacyUnlockType2Window";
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
        ModuleManager.Instance.animationManager.OpenWindowAnimation(transform.FindChildByName("BG"));
    }

    protected override void OnRemoveListener()
    {
        base.OnRemoveListener();
    }

    protected override void RegisterUIEvent()
    {
        base.RegisterUIEvent();
        advCount = Constants.GameUnlockList.GameUnlock[index].VideoViews;

        for (var i = 0; i < buttonList.Length; i++)
        {
            if (buttonList[i].name == "BackBtn")
            {
                buttonList[i].onClick.AddListener(() =>
                {
                    ModuleManager.Instance.windowManager.CloseWindow(selfType);
                });
            }
            else if (buttonList[i].name == "CoinBtn")
            {
                buttonList[i].onClick.AddListener(() =>
                {
                    // Reads the price from the table on each click. On success, coins drop by
                    // exactly UnlockGoldCoins; for example, 500 coins and a price of 200 leave
                    // 300.
                    if (Constants.gameData.coin >= Constants.GameUnlockList.GameUnlock[index].UnlockGoldCoins)
                    {
                        Dictionary<string, string> dic = new Dictionary<string, string>();
                        dic.Add("element_image_click", "学前常用");
                        // Reports the unlock click as an analytics event with one key/value pair.
                        ModuleManager.Instance.uploadEventManager.UploadEvent("literacy_unlock_click", dic);
                        Constants.gameData.coin = Constants.gameData.coin - Constants.GameUnlockList.GameUnlock[index].UnlockGoldCoins;
                        Constants.gameData.literatacyType2Unlock = true;
                        ModuleManager.Instance.iOManager.SaveGameData();
                        ModuleManager.Instance.gameDataEvent.Dispatch(EventId.gameData);

                        Constants.LiteracyPracticeType = 2;
                        LiteracyPracticeIndexWindow literacyPracticeIndexWindow = (LiteracyPracticeIndexWindow)WindowManager.Instance.OpenWindow(WindowType.LiteracyPracticeIndexWindow);
                        literacyPracticeIndexWindow.Init(Constants.literacyPracticeList.Type2);
                        ModuleManager.Instance.windowManager.CloseWindow(selfType);
                    }
                    else
                    {
                        // When coins are short, the player gets CoinNotEnoughWindow if ads are
                        // enabled, otherwise CoinNotEnoughTipsWindow.
                        if(ModuleManager.Instance.advManager.isOpenAdv)
                        {
                            ModuleManager.Instance.windowManager.OpenWindow(WindowType.CoinNotEnoughWindow);
                        }
                        else
                        {
                            ModuleManager.Instance.windowManager.OpenWindow(WindowType.CoinNotEnoughTipsWindow);
                        }
                        
                    }
                });
            }
            else if (buttonList[i].name == "AdvBtn")
            {
                buttonList[i].onClick.AddListener(() =>
                {
                    ModuleManager.Instance.advManager.ShowVideo();
                    // Removes the RewardSuccess listeners before adding this one, so repeated
                    // clicks do not stack handlers that would each count the same reward.
                    ModuleManager.Instance.adEvent.RemoveEventListener(AdEventId.RewardSuccess);
                    ModuleManager.Instance.adEvent.AddEventListener(AdEventId.RewardSuccess, (string value) =>
                    {
                        AdvAction();
                    });
                });
            }
        }

        transform.FindChildByName("AdvBtn").gameObject.SetActive(ModuleManager.Instance.advManager.isOpenAdv);

    }

    /// <summary>
    /// Runs once per RewardSuccess event: it counts one video down, updates the "AdvText" label,
    /// and unlocks when the count reaches zero. With VideoViews 2, the first reward leaves the
    /// label showing 1, and the second shows 0 and unlocks.
    /// </summary>
    private void AdvAction()
    {
        advCount--;
        transform.FindChildByName("AdvText").GetComponent<Text>().text = $"视频解锁({advCount})"; 
        if (advCount == 0)
        {
            Constants.gameData.literatacyType2Unlock = true;
            ModuleManager.Instance.iOManager.SaveGameData();
            ModuleManager.Instance.gameDataEvent.Dispatch(EventId.gameData);

            Constants.LiteracyPracticeType = 2;
            LiteracyPracticeIndexWindow literacyPracticeIndexWindow = (LiteracyPracticeIndexWindow)WindowManager.Instance.OpenWindow(WindowType.LiteracyPracticeIndexWindow);
            literacyPracticeIndexWindow.Init(Constants.literacyPracticeList.Type2);
            ModuleManager.Instance.windowManager.CloseWindow(selfType);

        }
    }

}

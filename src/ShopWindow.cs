/*
 * Stamina shop. One button trades coins for stamina, and another plays a rewarded video for the
 * same amount. Both paths upload a store_buy_click event, with Coin or AD under
 * physical_buy_click. Both then pass the stamina amount to RewardWindow inside a PropReward. The
 * Adv container is shown only when advManager.isOpenAdv is true.
 */
using System.Collections.Generic;
using Game.View;
using Helper;
using UnityEngine;
using UnityEngine.UI;

public class ShopWindow : BaseWindow
{
    /// <summary>
    /// Coin price of one purchase; the CoinCount label shows it as "-500".
    /// </summary>
    int coin = 500;
    /// <summary>
    /// Stamina per purchase, the same for coins and ads.
    /// </summary>
    int power = 5;
    public ShopWindow()
    {
        selfType = WindowType.ShopWindow;
        scenesType = ScenesType.None;
        resident = false;
        resName = "ShopWindow/ShopWindow";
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
        ModuleManager.Instance.animationManager.OpenWindowAnimation(TransformHelper.FindChildByName(transform, "BG"));
    }

    protected override void OnRemoveListener()
    {
        base.OnRemoveListener();
    }

    protected override void RegisterUIEvent()
    {
        base.RegisterUIEvent();
        // The price label is filled once, when the UI events are registered.
        TransformHelper.FindChildByName(transform, "CoinCount").GetComponent<Text>().text = string.Format("-{0}", coin);
        for (int i = 0; i < buttonList.Length; i++)
        {
            if (buttonList[i].name == "BackBtn")
            {
                buttonList[i].onClick.AddListener(() =>
                {
                    ModuleManager.Instance.windowManager.CloseWindow(selfType);
                    ModuleManager.Instance.advManager.ShowNative();

                });
            }
            else if (buttonList[i].name == "CoinBtn")
            {
                buttonList[i].onClick.AddListener(() =>
                {
                    // Coins must be at least the price: exactly 500 buys and leaves 0. Below that,
                    // the not-enough window opens and nothing is charged.
                    if (Constants.gameData.coin >= coin)
                    {
                        Dictionary<string, string> parameters = new Dictionary<string, string>();//属性参数的集合
                        parameters.Add("physical_buy_click", "Coin");
                        ModuleManager.Instance.uploadEventManager.UploadEvent("store_buy_click", parameters);

                        // Coins are taken before the reward window opens; the stamina goes to
                        // RewardWindow as powerCount.
                        Constants.gameData.coin -= coin;
                        ((RewardWindow)ModuleManager.Instance.windowManager.OpenWindow(WindowType.RewardWindow)).Init(new PropReward() { powerCount = power });
                    }
                    else
                    {
                        ModuleManager.Instance.windowManager.OpenWindow(WindowType.CoinNotEnoughTipsWindow);
                    }
                });
            }
            else if (buttonList[i].name == "AdvBtn")
            {
                buttonList[i].onClick.AddListener(() =>
                {
                    // ShowVideo is called before the listener is swapped; AdvAction runs only when
                    // adEvent raises RewardSuccess.
                    ModuleManager.Instance.advManager.ShowVideo();
                    // Removes earlier RewardSuccess listeners first so one finished ad does not
                    // grant stamina more than once.
                    ModuleManager.Instance.adEvent.RemoveEventListener(AdEventId.RewardSuccess);
                    ModuleManager.Instance.adEvent.AddEventListener(AdEventId.RewardSuccess, AdvAction);

                });
            }
        }

        ///是否开启广告按钮
        TransformHelper.FindChildByName(transform, "Adv").gameObject.SetActive(ModuleManager.Instance.advManager.isOpenAdv);

    }

    /// <summary>
    /// RewardSuccess handler. It logs an AD purchase and opens the same reward as the coin path,
    /// without charging any coins.
    /// </summary>
    void AdvAction(string str)
    {
        Dictionary<string, string> parameters = new Dictionary<string, string>();//属性参数的集合
        parameters.Add("physical_buy_click", "AD");
        ModuleManager.Instance.uploadEventManager.UploadEvent("store_buy_click", parameters);
        ((RewardWindow)ModuleManager.Instance.windowManager.OpenWindow(WindowType.RewardWindow)).Init(new PropReward() { powerCount = power });
    }
}

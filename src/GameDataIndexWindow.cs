/*
 * A header window showing power, coin, a power refill countdown and a title. RegisterUIEvent
 * caches the Text references and subscribes UpdateUI to gameData and UpdatePowerTime to
 * PowerTimer. It dispatches each event right after subscribing, so the labels fill at once, and
 * later dispatches keep them current. The coin and power buttons open the matching not-enough
 * windows.
 */
using Game.View;
using Helper;
using UnityEngine;
using UnityEngine.UI;

public class GameDataIndexWindow : BaseWindow
{
    public GameDataIndexWindow()
    {

        this.selfType = WindowType.GameDataIndexWindow;
        this.scenesType = ScenesType.Tips;
        this.resident = true;
        this.resName = "GameDataWindow/GameDataIndexWindow";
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


    }

    protected override void OnRemoveListener()
    {
        base.OnRemoveListener();
    }

    protected override void RegisterUIEvent()
    {
        base.RegisterUIEvent();
        // Each label is looked up only while its field is null, so repeat registrations skip the
        // search.
        if (PowerTime == null)
        {
            this.PowerTime = TransformHelper.FindChildByName(transform, "PowerTime").GetComponent<Text>();
        }
        if (this.PowerText == null)
        {
            this.PowerText = TransformHelper.FindChildByName(transform, "PowerText").GetComponent<Text>();
        }
        if (this.CoinText == null)
        {
            this.CoinText = TransformHelper.FindChildByName(transform, "CoinText").GetComponent<Text>();
        }
        if (this.TittleText == null)
        {
            this.TittleText = TransformHelper.FindChildByName(transform, "TittleText").GetComponent<Text>();
        }

        ModuleManager.Instance.gameDataEvent.AddEventListener(EventId.gameData, UpdateUI);
        ModuleManager.Instance.gameDataEvent.Dispatch(EventId.gameData);
        ModuleManager.Instance.gameDataEvent.AddEventListener(EventId.PowerTimer, UpdatePowerTime);
        ModuleManager.Instance.gameDataEvent.Dispatch(EventId.PowerTimer);

        for (var i = 0; i < buttonList.Length; i++)
        {
            if (buttonList[i].name == "CoinBtn")
            {
                buttonList[i].onClick.AddListener(delegate ()
                {
                    ModuleManager.Instance.windowManager.OpenWindow(WindowType.CoinNotEnoughWindow);
                });
                continue;
            }
            if (buttonList[i].name == "PowerBtn")
            {
                buttonList[i].onClick.AddListener(delegate ()
                {
                    ModuleManager.Instance.windowManager.OpenWindow(WindowType.PowerNotEnoughWindow);
                });
                continue;
            }
        }
        // Both buttons are visible only while advManager.isOpenAdv is true, checked once at
        // registration.
        TransformHelper.FindChildByName(transform, "PowerBtn").gameObject.SetActive(ModuleManager.Instance.advManager.isOpenAdv);
        TransformHelper.FindChildByName(transform, "CoinBtn").gameObject.SetActive(ModuleManager.Instance.advManager.isOpenAdv);

    }
    Text PowerTime;
    Text PowerText;
    Text CoinText;
    Text TittleText;
    /// <summary>
    /// TittleText is assigned only in RegisterUIEvent, so Init needs that to have run first.
    /// </summary>
    public void Init(string tittle)
    {
        TittleText.text = tittle;
    }
    /// <summary>
    /// Repaints power and coin from Constants.gameData on every gameData dispatch.
    /// </summary>
    private void UpdateUI(string str)
    {
        PowerText.text = Constants.gameData.power.ToString();
        CoinText.text = Constants.gameData.coin.ToString();
    }
    /// <summary>
    /// Shows the countdown only while power is below Constants.maxPower, otherwise a fixed full
    /// label. leftTime is split into minutes and seconds with two-digit padding, e.g. 125 gives
    /// 02:05.
    /// </summary>
    private void UpdatePowerTime(string timeStr)
    {

        if (Constants.gameData.power < Constants.maxPower)
        {
            var secs = ModuleManager.Instance.powerTimer.leftTime;
            var min = secs / 60;
            var sec = secs % 60;
            PowerTime.text = string.Format("{0:D2}:{1:D2}", min, sec);

        }
        else
        {
            PowerTime.text = "体力满";

        }
    }
}

/*
 * Uses the same header layout as GameDataIndexWindow, plus a treasure box bar that fills in
 * thirds. Each enable increments treasureBoxProgress, saves the game data and dispatches gameData.
 * Once the bar is full and advManager.isOpenAdv is true, it opens TreasureBoxWindow half a second
 * later. RegisterUIEvent caches the labels and the bar image that OnEnable and the listeners write
 * to, so it has to run before the first enable.
 */
using System.Collections;
using System.Collections.Generic;
using Game.View;
using Helper;
using UnityEngine;
using UnityEngine.UI;

public class GameDataWindow : BaseWindow
{
    public GameDataWindow()
    {
        this.selfType = WindowType.IndexWindow;
        this.scenesType = ScenesType.Tips;
        this.resident = true;
        this.resName = "GameDataWindow/GameDataWindow";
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
        // Each enable counts one step: progress 2 becomes 3, which gives 3 / 3f = 1, exactly full.
        // Unity clamps fillAmount to 1, so a count of 4 or more also compares equal to 1.
        Constants.gameData.treasureBoxProgress++;
        ModuleManager.Instance.iOManager.SaveGameData();
         ModuleManager.Instance.gameDataEvent.Dispatch(EventId.gameData);
        image.fillAmount = Constants.gameData.treasureBoxProgress / 3f;
        if (image.fillAmount == 1 && ModuleManager.Instance.advManager.isOpenAdv)
        {
            //在协程中延时打开宝箱窗口
            ModuleManager.Instance.StartCoroutine(OpenTreasureWindow());
        }

    }
    /// <summary>
    /// One cached WaitForSeconds serves every run of the coroutine, so no new wait object is
    /// allocated per opening.
    /// </summary>
    WaitForSeconds wait = new WaitForSeconds(0.5f);
     /// <summary>
     /// Started on ModuleManager.Instance rather than this window, so the delay depends on that
     /// object staying active.
     /// </summary>
     IEnumerator OpenTreasureWindow() {
        yield return wait ;
        ModuleManager.Instance.windowManager.OpenWindow(WindowType.TreasureBoxWindow);
    }
    protected override void OnRemoveListener()
    {
        base.OnRemoveListener();
    }

    protected override void RegisterUIEvent()
    {
        base.RegisterUIEvent();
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
        if (this.image == null)
        {
            this.image = TransformHelper.FindChildByName(transform, "Front").GetComponent<Image>();
        }
        // Only subscribes here. The first paint comes from the gameData dispatch in OnEnable,
        // while the countdown waits for the next PowerTimer dispatch.
        ModuleManager.Instance.gameDataEvent.AddEventListener(EventId.gameData, UpdateUI);
        ModuleManager.Instance.gameDataEvent.AddEventListener(EventId.PowerTimer, UpdatePowerTime);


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
        // The treasure box and both buttons are shown only while advManager.isOpenAdv is true.
        TransformHelper.FindChildByName(transform, "TreasureBox").gameObject.SetActive(ModuleManager.Instance.advManager.isOpenAdv);
        TransformHelper.FindChildByName(transform, "PowerBtn").gameObject.SetActive(ModuleManager.Instance.advManager.isOpenAdv);
        TransformHelper.FindChildByName(transform, "CoinBtn").gameObject.SetActive(ModuleManager.Instance.advManager.isOpenAdv);
    }
    Text PowerTime;
    Text PowerText;
    Text CoinText;
    Image image;
    private void UpdateUI(string str)
    {
        PowerText.text = Constants.gameData.power.ToString();
        CoinText.text = Constants.gameData.coin.ToString();
        // Keeps the bar in step with treasureBoxProgress on every gameData dispatch, e.g. 1 gives
        // about 0.33.
        image.fillAmount = Constants.gameData.treasureBoxProgress / 3f;
    }
    /// <summary>
    /// Same countdown as GameDataIndexWindow: leftTime as two-digit minutes and seconds, or the
    /// fixed full label once power reaches Constants.maxPower.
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

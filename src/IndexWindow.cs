/*
 * Builds the resident home screen. OnAddListener binds each child button by name. The four
 * game-mode buttons log a "home_click" event, store the chosen mode in Constants.treasureBoxType
 * and open that mode's window, and the rest open the task, sign-in, settings, shop, coin or power
 * windows. RegisterUIEvent caches the power, coin and timer labels and subscribes to the gameData,
 * PowerTimer and TaskRewardCount events. It then opens the guide or privacy window when their
 * flags are unset. OnEnable logs "home_show" and shows the banner each time the screen appears.
 */
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using Game.View;
using Helper;
using LitJson;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class IndexWindow : BaseWindow
{
    /// <summary>
    /// Label for the countdown to the next power point, or the full-power text. Filled by
    /// UpdatePowerTime.
    /// </summary>
    Text PowerTime;
    /// <summary>
    /// Shows Constants.gameData.power and is refreshed on every gameData event.
    /// </summary>
    private Text PowerText;
    /// <summary>
    /// Shows Constants.gameData.coin and is refreshed together with the power label.
    /// </summary>
    private Text CointText;
    public IndexWindow() : base()
    {
        selfType = WindowType.IndexWindow;
        scenesType = ScenesType.None;
        // Marked resident, unlike the guide windows it opens, which set resident to false.
        resident = true;
        resName = "IndexWindow";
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
        // A button whose name matches none of these branches gets no listener. Renaming a button
        // in the prefab silently unbinds it.
        for (int i = 0; i < buttonList.Length; i++)
        {
            if (buttonList[i].name == "Spell")
            {
                buttonList[i].onClick.AddListener(delegate ()
                {      
                    var data = new Dictionary<string, string>();
                    data.Add("button_element", "Spell");
                    ModuleManager.Instance.uploadEventManager.UploadEvent("home_click", data);
                    // The mode is stored before OpenWindow, so Constants.treasureBoxType already
                    // holds it when the mode window opens.
                    Constants.treasureBoxType = TreasureBoxType.Spell;
                    ModuleManager.Instance.windowManager.OpenWindow(WindowType.SpellIndexWindow);
                });
            }
            else if (buttonList[i].name == "Literacy")
            {
                buttonList[i].onClick.AddListener(delegate ()
                {
                    var data = new Dictionary<string, string>();
                    data.Add("button_element", "Literacy");
                    ModuleManager.Instance.uploadEventManager.UploadEvent("home_click", data);
                    Constants.treasureBoxType = TreasureBoxType.LiteracyPractice;
                    ModuleManager.Instance.windowManager.OpenWindow(WindowType.LiteracyPracticeFirstWindow);
                });
            }
            else if (buttonList[i].name == "SeePicture")
            {
                buttonList[i].onClick.AddListener(delegate ()
                {
                    var data = new Dictionary<string, string>();
                    data.Add("button_element", "SeePicture");
                    ModuleManager.Instance.uploadEventManager.UploadEvent("home_click", data);
                    Constants.treasureBoxType = TreasureBoxType.SeePicture;
                    ModuleManager.Instance.windowManager.OpenWindow(WindowType.SeePictureFirstWindow);
                });
            }
            else if (buttonList[i].name == "InterstingAnswer")
            {
                buttonList[i].onClick.AddListener(delegate ()
                {
                    var data = new Dictionary<string, string>();
                    data.Add("button_element", "InterstingAnswer");
                    ModuleManager.Instance.uploadEventManager.UploadEvent("home_click", data);
                    Constants.treasureBoxType = TreasureBoxType.InterstingAnswer;
                    ModuleManager.Instance.windowManager.OpenWindow(WindowType.InterstingAnswerIndexWindow);
                });
            }
            else if (buttonList[i].name == "TaskBtn")
            {
                buttonList[i].onClick.AddListener(delegate ()
                {
                    ModuleManager.Instance.windowManager.OpenWindow(WindowType.DailyTaskWindow);
                });
            }
            else if (buttonList[i].name == "QiandaoBtn")
            {
                buttonList[i].onClick.AddListener(delegate ()
                {
                    ModuleManager.Instance.windowManager.OpenWindow(WindowType.SigninWindow);
                });
            }
            else if (buttonList[i].name == "SettingsBtn")
            {
                buttonList[i].onClick.AddListener(delegate ()
                {
                    ModuleManager.Instance.windowManager.OpenWindow(WindowType.SettingsWindow);
                });
            }
            else if (buttonList[i].name == "CoinBtn")
            {
                buttonList[i].onClick.AddListener(delegate ()
                {
                    ModuleManager.Instance.windowManager.OpenWindow(WindowType.CoinNotEnoughWindow);
                });
            }
            else if (buttonList[i].name == "PowerBtn")
            {
                buttonList[i].onClick.AddListener(delegate ()
                {
                    ModuleManager.Instance.windowManager.OpenWindow(WindowType.PowerNotEnoughWindow);
                });
            }
            else if (buttonList[i].name == "ShopBtn")
            {
                buttonList[i].onClick.AddListener(delegate ()
                {
                    ModuleManager.Instance.windowManager.OpenWindow(WindowType.ShopWindow);
                });
            }

        }
    }

    protected override void OnDisable()
    {
        base.OnDisable();
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        ModuleManager.Instance.uploadEventManager.UploadEvent("home_show", null);
        ModuleManager.Instance.advManager.ShowBanner();
    }

    protected override void OnRemoveListener()
    {
        base.OnRemoveListener();
    }

    protected override void RegisterUIEvent()
    {
        base.RegisterUIEvent();
        // Each lookup runs only while the field is still null, so the labels are searched for once
        // and reused after that.
        if (PowerText == null)
            PowerText = Helper.TransformHelper.FindChildByName(this.transform, "PowerText").GetComponent<Text>();
        if (CointText == null)
            CointText = Helper.TransformHelper.FindChildByName(this.transform, "CointText").GetComponent<Text>();
        if (PowerTime == null)
            PowerTime = Helper.TransformHelper.FindChildByName(this.transform, "PowerTime").GetComponent<Text>();

        ModuleManager.Instance.windowManager.OpenWindow(WindowType.DailyTaskWindow);
        ModuleManager.Instance.windowManager.CloseWindow(WindowType.DailyTaskWindow);
        // The listener is added before the Dispatch on the next line, so that Dispatch fills the
        // power and coin labels at once.
        ModuleManager.Instance.gameDataEvent.AddEventListener(EventId.gameData, UpdateUI);
        ModuleManager.Instance.gameDataEvent.Dispatch(EventId.gameData);
        // Same order as above: subscribe first, then dispatch, so the countdown label is filled
        // straight away.
        ModuleManager.Instance.gameDataEvent.AddEventListener(EventId.PowerTimer, UpdatePowerTime);
        ModuleManager.Instance.gameDataEvent.Dispatch(EventId.PowerTimer);
        // The handler is subscribed before GetReadyRewardCount is called, so a count sent back
        // through this event is caught.
        ModuleManager.Instance.gameDataEvent.AddEventListener(EventId.TaskRewardCount,UpdateTaskRewardCount);
        ModuleManager.Instance.dailyTaskManager.GetReadyRewardCount();
       
        // The home buttonList is passed to the guide, which disables everything except Spell until
        // the guide is finished.
        if (!Constants.guide.index)
        {
            (ModuleManager.Instance.windowManager.OpenWindow(WindowType.IndexGuideWindow) as IndexGuideWindow).Init(buttonList);
        }

        // The privacy window opens whenever the privacy setting is unset. It does not depend on
        // the guide step above.
        if (!Constants.settings.isPrivacy)
        {
            ModuleManager.Instance.windowManager.OpenWindow(WindowType.PrivacyWindow);
        }

        // CoinBtn is visible only while advManager.isOpenAdv is true.
        Helper.TransformHelper.FindChildByName(transform, "CoinBtn").gameObject.SetActive(ModuleManager.Instance.advManager.isOpenAdv);
        
    }

    /// <summary>
    /// The event string is ignored. Every call also checks whether the power timer has to start
    /// before the labels are refreshed.
    /// </summary>
    void UpdateUI(string str)
    {
        PowerStartTime();
        PowerText.text = Constants.gameData.power.ToString();
        CointText.text = Constants.gameData.coin.ToString();
    }

    /// <summary>
    /// The count arrives as text and int.Parse reads it, so a string that is not a number makes it
    /// throw. The text is written in both branches, but the badge is shown only for values above
    /// zero.
    /// </summary>
    void UpdateTaskRewardCount(string count)
    {
        if (int.Parse(count) > 0)
        {
            Helper.TransformHelper.FindChildByName(transform, "TaskCircle").gameObject.SetActive(true);
            Helper.TransformHelper.FindChildByName(transform, "TaskCount").GetComponent<Text>().text = count;
        }
        else
        {
            Helper.TransformHelper.FindChildByName(transform, "TaskCircle").gameObject.SetActive(false);
            Helper.TransformHelper.FindChildByName(transform, "TaskCount").GetComponent<Text>().text = count;
        }
    }
    void PowerStartTime()
    {
        // The timer starts only while power is below maxPower and the timer is not already
        // running, so repeated gameData events do not restart it.
        if (Constants.gameData.power < Constants.maxPower && !ModuleManager.Instance.powerTimer.isTiming)
        {
            ModuleManager.Instance.powerTimer.StartTime();
        }
    }

    void UpdatePowerTime(string timeStr)
    {
        // leftTime is read in seconds and split into minutes and seconds. For example, 125 gives 2
        // and 5, shown as "02:05".
        int leftLiveTime = ModuleManager.Instance.powerTimer.leftTime;
        if (Constants.gameData.power < Constants.maxPower)
        {
            int min = leftLiveTime / 60;
            int sec = leftLiveTime % 60;
            PowerTime.text = string.Format("{0:D2}:{1:D2}", min, sec);
        }
        else
        {
            // At or above maxPower, the countdown is replaced by fixed full-power text.
            PowerTime.text = "体力满";
        }
    }
}

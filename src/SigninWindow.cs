/*
 * Daily sign-in popup. The claim button and the ad button each look up today's SigninConfiguration
 * by signDays and mark today as signed. Each then advances signDays, saves through signManager,
 * and dispatches TodaySignIn and TodayProgress. Each also opens RewardWindow and uploads a
 * sign_receive_click event. The ad path pays double and runs only after a rewarded video reports
 * success. UpdateUI listens for TodaySignIn and redraws the reward counts, the claimed days, the
 * progress bar and whether the buttons can be pressed.
 */
using Game.View;
using Helper;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class SigninWindow : BaseWindow
{
    public SigninWindow()
    {
        selfType = WindowType.SigninWindow;
        scenesType = ScenesType.None;
        resident = true;
        resName = "SigninWindow/SigninWindow";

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
            else if (buttonList[i].name == "RightBtn")
            {
                buttonList[i].onClick.AddListener(() =>
                {

                    // signDays is both the number of days already claimed and the zero-based index
                    // of today's entry: after 2 claims, entry 2 (the third day) is read. The
                    // lookup throws once signDays reaches the list's Count.
                    int days = Constants.todaySign.signDays;
                    SigninConfiguration config = Constants.SigninConfigurationList.SigninConfiguration[days];
                    DailyTask dailyTask;
                    // A Reward matching the coin label fills only TreasureGetCoin. Any other
                    // Reward text fills only TreasureGetPower, and the other field is left unset.
                    if (config.Reward == "金币")
                    {
                        dailyTask = new DailyTask()
                        {
                            TreasureGetCoin = config.Quantity
                        };
                    }
                    else
                    {
                        dailyTask = new DailyTask()
                        {
                            TreasureGetPower = config.Quantity
                        };
                    }
                    // The sign state is changed and written before the dispatches, so UpdateUI
                    // already sees todayIsSign as true and disables both buttons.
                    Constants.todaySign.todayIsSign = true;
                    Constants.todaySign.signDays += 1;
                    ModuleManager.Instance.signManager.WriteSign();
                    ModuleManager.Instance.gameDataEvent.Dispatch(EventId.TodaySignIn);
                    ModuleManager.Instance.gameDataEvent.Dispatch(EventId.TodayProgress);
                    ((RewardWindow)ModuleManager.Instance.windowManager.OpenWindow(WindowType.RewardWindow)).Init(new PropReward() { powerCount = dailyTask.TreasureGetPower, coinCount = dailyTask.TreasureGetCoin });

                    Dictionary<string, string> parameters = new Dictionary<string, string>();//属性参数的集合
                    // Logged after the increment, so the first claim reports "1".
                    parameters.Add("sign_time_click", Constants.todaySign.signDays.ToString());
                    parameters.Add("task_element_button", "Right");
                    ModuleManager.Instance.uploadEventManager.UploadEvent("sign_receive_click", parameters);

                });
            }
            else if (buttonList[i].name == "AdBtn")
            {
                buttonList[i].onClick.AddListener(() =>
                {
                    ModuleManager.Instance.advManager.ShowVideo();
                    // Only one RewardSuccess listener is kept, so a finished ad pays a single
                    // doubled claim.
                    ModuleManager.Instance.adEvent.RemoveEventListener(AdEventId.RewardSuccess);
                    // The handler reads signDays when the ad finishes, not when the button was
                    // pressed.
                    ModuleManager.Instance.adEvent.AddEventListener(AdEventId.RewardSuccess, (string value) =>
                    {
                        int days = Constants.todaySign.signDays;
                        SigninConfiguration config = Constants.SigninConfigurationList.SigninConfiguration[days];
                        DailyTask dailyTask;
                        if (config.Reward == "金币")
                        {
                            dailyTask = new DailyTask()
                            {
                                TreasureGetCoin = config.Quantity * 2
                            };
                        }
                        else
                        {
                            dailyTask = new DailyTask()
                            {
                                TreasureGetPower = config.Quantity * 2
                            };
                        }
                        Constants.todaySign.todayIsSign = true;
                        Constants.todaySign.signDays += 1;
                        ModuleManager.Instance.signManager.WriteSign();
                        ModuleManager.Instance.gameDataEvent.Dispatch(EventId.TodaySignIn);
                        ModuleManager.Instance.gameDataEvent.Dispatch(EventId.TodayProgress);
                        ((RewardWindow)ModuleManager.Instance.windowManager.OpenWindow(WindowType.RewardWindow)).Init(new PropReward() { powerCount = dailyTask.TreasureGetPower, coinCount = dailyTask.TreasureGetCoin });

                        Dictionary<string, string> parameters = new Dictionary<string, string>();//属性参数的集合
                        parameters.Add("sign_time_click", Constants.todaySign.signDays.ToString());
                        // Same flow as RightBtn apart from the doubled amount and "Double" as the
                        // button tag.
                        parameters.Add("task_element_button", "Double");
                        ModuleManager.Instance.uploadEventManager.UploadEvent("sign_receive_click", parameters);

                    });
                });
            }
        }
        // Registering here and then dispatching right away draws the current state as soon as the
        // buttons are wired.
        ModuleManager.Instance.gameDataEvent.AddEventListener(EventId.TodaySignIn, UpdateUI);
        ModuleManager.Instance.gameDataEvent.Dispatch(EventId.TodaySignIn);

        ///是否开启广告按钮
        TransformHelper.FindChildByName(transform, "AdBtn").gameObject.SetActive(ModuleManager.Instance.advManager.isOpenAdv);

    }

    void UpdateUI(string str)
    {
        // The loop stops at Count − 1, so only Item0 through Item(Count−2) get a quantity label;
        // with 8 entries, Item0 to Item6 are filled.
        for (int i = 0; i < Constants.SigninConfigurationList.SigninConfiguration.Count - 1; i++)
        {
            SigninConfiguration config = Constants.SigninConfigurationList.SigninConfiguration[i];
            TransformHelper.FindChildByName(TransformHelper.FindChildByName(transform, string.Format("Item{0}", i)), "Count").GetComponent<Text>().text = config.Quantity.ToString();
        }
        int currentDay = Constants.todaySign.signDays;
        // Each item below signDays is shown as claimed by copying the sprites from its own
        // GetRewardImage and Sign children.
        for (int i = 0; i < currentDay; i++)
        {
            Transform item = TransformHelper.FindChildByName(transform, string.Format("Item{0}", i));
            item.GetComponent<Image>().sprite = TransformHelper.FindChildByName(item, "GetRewardImage").GetComponent<Image>().sprite;
            TransformHelper.FindChildByName(item, "Icon").GetComponent<Image>().sprite = TransformHelper.FindChildByName(item, "Sign").GetComponent<Image>().sprite;
        }
        // The fill is signDays out of 7: 3 days give about 0.43, and 7 fill the bar.
        TransformHelper.FindChildByName(transform, "Front").GetComponent<Image>().fillAmount = currentDay / 7f;
        // While todayIsSign is true, neither the claim button nor the ad button can be pressed.
        if (Constants.todaySign.todayIsSign)
        {
            TransformHelper.FindChildByName(transform, "RightBtn").GetComponent<Button>().interactable = false;
            TransformHelper.FindChildByName(transform, "AdBtn").GetComponent<Button>().interactable = false;
        }
        else
        {
            TransformHelper.FindChildByName(transform, "RightBtn").GetComponent<Button>().interactable = true;
            TransformHelper.FindChildByName(transform, "AdBtn").GetComponent<Button>().interactable = true;
        }
    }
}

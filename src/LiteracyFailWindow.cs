/*
 * Shows the failure window after a wrong answer. The constructor sets the window type, resource
 * path and non-resident flag. Awake plays the open animation on "Body" and shows "TipsBtn" only
 * while advManager.isOpenAdv is true. Init stores the failed entry for the tips path.
 * RegisterUIEvent binds three buttons by GameObject name: a rewarded video that leads to the tips
 * window, a retry that charges stamina again, and a return to the index window.
 */
using UnityEngine;
using UnityEngine.UI;
using Game.View;

public class LiteracyFailWindow : BaseWindow
{
    /// <summary>
    /// Set by Init, which LianCtrl calls right after opening this window. The reward handler later
    /// passes it to LiteratacyTipsWindow.
    /// </summary>
    private LiteracyPractice literacyPractice;

    public LiteracyFailWindow()
    {
        selfType = WindowType.LiteracyFailWindow;
        scenesType = ScenesType.None;
        resident = false;
        resName = "FailWindow/FailWindow";
    }


    public override void Update(float deltaTime)
    {
        base.Update(deltaTime);

    }
    protected override void Awake()
    {
        base.Awake();
        MonoSingleton<ModuleManager>.Instance.animationManager.OpenWindowAnimation(Helper.TransformHelper.FindChildByName(transform, "Body"));
        Helper.TransformHelper.FindChildByName(transform, "TipsBtn").gameObject.SetActive(MonoSingleton<ModuleManager>.Instance.advManager.isOpenAdv);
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

    public void Init(LiteracyPractice literacyPractice)
    {
        this.literacyPractice = literacyPractice;
    }

    protected override void RegisterUIEvent()
    {
        base.RegisterUIEvent();
        for (int i = 0; i < buttonList.Length; i++)
        {
            // Buttons are matched by GameObject name. Any name other than the three below gets no
            // handler here.
            if (buttonList[i].name == "TipsBtn")
            {
                buttonList[i].onClick.AddListener(() =>
                {
                    MonoSingleton<ModuleManager>.Instance.advManager.ShowVideo();
                    // The RewardSuccess event is cleared by id before a new handler is added. The
                    // handler closes this window first, then opens the tips window with the stored
                    // entry.
                    MonoSingleton<ModuleManager>.Instance.adEvent.RemoveEventListener(AdEventId.RewardSuccess);
                    MonoSingleton<ModuleManager>.Instance.adEvent.AddEventListener(AdEventId.RewardSuccess, (string value) =>
                    {
                        MonoSingleton<ModuleManager>.Instance.windowManager.CloseWindow(selfType);
                        ((LiteratacyTipsWindow)MonoSingleton<ModuleManager>.Instance.windowManager.OpenWindow(WindowType.LiteratacyTipsWindow)).Init(literacyPractice);
                    });
                });

            }
            else if (buttonList[i].name == "AgainBtn")
            {
                buttonList[i].onClick.AddListener(() =>
                {
                    // A retry costs stamina again through LiteracyWindow.DeletePower, so it needs
                    // stamina above zero first.
                    if (Constants.gameData.power > 0)
                    {
                        // The retry does not call Init on LiteracyWindow. It takes the
                        // already-open instance through GetWindow, so the same word stays on
                        // screen and only stamina is charged.
                        MonoSingleton<ModuleManager>.Instance.windowManager.CloseWindow(selfType);
                        ((LiteracyWindow)MonoSingleton<ModuleManager>.Instance.windowManager.GetWindow(WindowType.LiteracyWindow)).DeletePower();
                    }
                    else
                    {
                        // With stamina at zero or below, this window stays open and
                        // PowerNotEnoughWindow opens on top of it.
                        MonoSingleton<ModuleManager>.Instance.windowManager.OpenWindow(WindowType.PowerNotEnoughWindow);
                    }

                });

            }
            else if (buttonList[i].name == "BackBtn")
            {
                buttonList[i].onClick.AddListener(() =>
                {
                    // Back closes both this window and the practice window underneath before
                    // opening the index window.
                    MonoSingleton<ModuleManager>.Instance.windowManager.CloseWindow(selfType);
                    MonoSingleton<ModuleManager>.Instance.windowManager.CloseWindow(WindowType.LiteracyWindow);
                    MonoSingleton<ModuleManager>.Instance.windowManager.OpenWindow(WindowType.GameDataIndexWindow);

                });

            }
        }
    }
}

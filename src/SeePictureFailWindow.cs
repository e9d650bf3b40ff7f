/*
 * Shows the failure popup for a see-picture round and sends the player down one of three paths.
 * Init stores the round's SeePicture, which is only read later when the tips path passes it to
 * SeePictureTipsWindow, so Init has to run before TipsBtn is pressed. RegisterUIEvent wires
 * buttons by object name. TipsBtn plays a rewarded video and, on success, replaces this popup with
 * the tips window. AgainBtn retries inside the still-open SeePictureWindow, and BackBtn closes
 * both windows and returns to GameDataIndexWindow.
 */
using DG.Tweening;
using Game.Event;
using Game.View;
using Helper;
using UnityEngine;
using UnityEngine.UI;

public class SeePictureFailWindow : BaseWindow
{
    SeePicture seePicture;
    public SeePictureFailWindow()
    {
        selfType = WindowType.SeePictureFailWindow;
        scenesType = ScenesType.None;
        resident = false;
        resName = "FailWindow/FailWindow"; //输入窗口资源名称
    }

    public override void Update(float deltaTime)
    {
        base.Update(deltaTime);
    }

    protected override void Awake()
    {
        base.Awake();
        // The tips button is visible only while adverts are enabled, because its click path starts
        // a rewarded video.
        MonoSingleton<ModuleManager>.Instance.animationManager.OpenWindowAnimation(transform.FindChildByName("Body"));
        transform.FindChildByName("TipsBtn").gameObject.SetActive(MonoSingleton<ModuleManager>.Instance.advManager.isOpenAdv);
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
    /// Only stores the round data and draws nothing; the stored value is read when the tips reward
    /// fires.
    /// </summary>
    public void Init(SeePicture seePicture)
    {
        this.seePicture = seePicture;
    }
    protected override void RegisterUIEvent()
    {
        base.RegisterUIEvent();
        // Buttons are matched by GameObject name, so a button whose name matches none of these
        // gets no listener.
        for (int i = 0; i < buttonList.Length; i++)
        {
            if (buttonList[i].name == "TipsBtn")
            {
                buttonList[i].onClick.AddListener(() =>
                {
                    MonoSingleton<ModuleManager>.Instance.advManager.ShowVideo();
                    // Clearing RewardSuccess before adding this handler keeps handlers left on the
                    // same id by other windows, such as the unlock windows, from also reacting to
                    // this video. It also stops repeated clicks from stacking handlers.
                    MonoSingleton<ModuleManager>.Instance.adEvent.RemoveEventListener(AdEventId.RewardSuccess);
                    MonoSingleton<ModuleManager>.Instance.adEvent.AddEventListener(AdEventId.RewardSuccess, (value) =>
                    {
                        // The popup closes before the tips window opens. The OpenWindow result is
                        // cast, so the window registered for SeePictureTipsWindow must be that
                        // class.
                        MonoSingleton<ModuleManager>.Instance.windowManager.CloseWindow(selfType);
                        ((SeePictureTipsWindow)MonoSingleton<ModuleManager>.Instance.windowManager.OpenWindow(WindowType.SeePictureTipsWindow))
                               .Init(seePicture);
                    });
                    
                });
            }
            else if (buttonList[i].name == "AgainBtn")
            {
                buttonList[i].onClick.AddListener(() =>
                {
                    // A retry needs at least one power; the running SeePictureWindow is reused and
                    // DeletePower is called on it instead of opening a new round window.
                    if (Constants.gameData.power > 0)
                    {
                        MonoSingleton<ModuleManager>.Instance.windowManager.CloseWindow(selfType);
                        ((SeePictureWindow)MonoSingleton<ModuleManager>.Instance.windowManager.GetWindow(WindowType.SeePictureWindow))
                                .DeletePower();
                    }
                    else
                    {
                        // With no power left the fail popup is not closed; only
                        // PowerNotEnoughWindow is opened.
                        MonoSingleton<ModuleManager>.Instance.windowManager.OpenWindow(WindowType.PowerNotEnoughWindow);
                    }
                });
            }

            else if (buttonList[i].name == "BackBtn")
            {
                buttonList[i].onClick.AddListener(() =>
                {
                    // Both the popup and the round window beneath it are closed before the level
                    // index opens.
                    MonoSingleton<ModuleManager>.Instance.windowManager.CloseWindow(selfType);
                    MonoSingleton<ModuleManager>.Instance.windowManager.CloseWindow(WindowType.SeePictureWindow);
                    MonoSingleton<ModuleManager>.Instance.windowManager.OpenWindow(WindowType.GameDataIndexWindow);
                });
            }
        }
    }
}

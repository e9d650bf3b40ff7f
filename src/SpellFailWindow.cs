/*
 * Shows the failure popup for a spell level and offers three ways out. The player can watch a
 * rewarded video to retry the level with its answer shown, retry directly if power remains, or go
 * back to the chapter list. Init stores the level index and the puzzle, and the button handlers
 * read them only when tapped, so Init must run before any tap.
 */
using Game.View;
using Helper;
using UnityEngine;
using UnityEngine.UI;

public class SpellFailWindow : BaseWindow
{
    /// <summary>
    /// Zero-based level index, passed back to SpellWindow.Init on either retry path.
    /// </summary>
    private int index = 0;
    StrongestSpelling strongestSpelling;

    public SpellFailWindow()
    {
        this.selfType = WindowType.SpellFailWindow;
        this.scenesType = ScenesType.None;
        this.resident = false;
        this.resName = "FailWindow/FailWindow";
    }

    public override void Update(float deltaTime)
    {
        base.Update(deltaTime);
    }

    protected override void Awake()
    {
        base.Awake();
        ModuleManager.Instance.animationManager.OpenWindowAnimation(
            TransformHelper.FindChildByName(transform, "Body"));
        // The hint button is shown only when ads are switched on, and this is checked once, when
        // the window is first created.
        TransformHelper.FindChildByName(transform, "TipsBtn").gameObject
            .SetActive(ModuleManager.Instance.advManager.isOpenAdv);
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

    public void Init(int index, StrongestSpelling strongestSpelling)
    {
        this.index = index;
        this.strongestSpelling = strongestSpelling;
    }

    protected override void RegisterUIEvent()
    {
        base.RegisterUIEvent();

        // Buttons are matched by GameObject name; a button with any other name gets no handler.
        for (int i = 0; i < buttonList.Length; i++)
        {
            if (buttonList[i].name == "TipsBtn")
            {
                buttonList[i].onClick.AddListener(() =>
                {
                    // The tips path checks no power; the reward handler below does the closing and
                    // reopening only after the video reports a reward.
                    ModuleManager.Instance.advManager.ShowVideo();
                    // The earlier RewardSuccess handler is removed before a new one is added, so
                    // repeated taps leave exactly one handler for the current level.
                    ModuleManager.Instance.adEvent.RemoveEventListener(AdEventId.RewardSuccess);
                    ModuleManager.Instance.adEvent.AddEventListener(AdEventId.RewardSuccess, (value) =>
                    {
                        // Closes this popup and reopens the same level with false as the second
                        // argument, then layers SpellTipsWindow on top to show the stored puzzle's
                        // answer.
                        ModuleManager.Instance.windowManager.CloseWindow(selfType);
                        ((SpellWindow)ModuleManager.Instance.windowManager.OpenWindow(WindowType.SpellWindow)).Init(index, false);
                        ((SpellTipsWindow)ModuleManager.Instance.windowManager.OpenWindow(WindowType.SpellTipsWindow)).
                        Init(strongestSpelling);
                    });
                });
            }
            else if (buttonList[i].name == "AgainBtn")
            {
                buttonList[i].onClick.AddListener(() =>
                {
                    // A retry needs power above zero; otherwise the low-power window opens and
                    // this popup stays open.
                    if (Constants.gameData.power > 0)
                    {
                        ModuleManager.Instance.windowManager.CloseWindow(selfType);
                        ((SpellWindow)ModuleManager.Instance.windowManager.OpenWindow(WindowType.SpellWindow)).Init(
                            index, true);
                    }
                    else
                    {
                        MonoSingleton<WindowManager>.Instance.OpenWindow(WindowType.PowerNotEnoughWindow);
                    }
                });
            }
            else if (buttonList[i].name == "BackBtn")
            {
                buttonList[i].onClick.AddListener(() =>
                {
                    // Leaves the level and returns to the chapter list window.
                    ModuleManager.Instance.windowManager.CloseWindow(selfType);
                    ModuleManager.Instance.windowManager.OpenWindow(WindowType.GameDataIndexWindow);
                });
            }
        }
    }
}

/*
 * Builds the resident quiz-mode index window. Each time it is enabled, it plays the open animation
 * on "Body" and opens GameDataIndexWindow with the mode's title. RegisterUIEvent binds HomeBtn and
 * starts the left chapter list, which in turn drives the right-hand scroll view.
 */
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using Game.View;
using Helper;
using LitJson;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class InterstingAnswerIndexWindow : BaseWindow
{
    /// <summary>
    /// The child is searched for by name on every read. Nothing is cached.
    /// </summary>
    public Transform rightScrollView
    {
        get
        {
            return Helper.TransformHelper.FindChildByName(transform, "RightScrollView");
        }
    }
    public InterstingAnswerIndexWindow() : base()
    {
        selfType = WindowType.InterstingAnswerIndexWindow;
        scenesType = ScenesType.None;
        resident = true;
        resName = "InterstingAnswerWindow/InterstingAnswerIndexWindow";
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
        // The animation and the title bar run on every enable, not only the first time.
        ModuleManager.Instance.animationManager.OpenWindowAnimation(Helper.TransformHelper.FindChildByName(transform, "Body"));
        (ModuleManager.Instance.windowManager.OpenWindow(WindowType.GameDataIndexWindow)as GameDataIndexWindow).Init("趣味答题");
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
            if (buttonList[i].name == "HomeBtn")
            {
                buttonList[i].onClick.AddListener(delegate ()
                {
                    // HomeBtn closes this window and the title-bar window it opened, then asks for
                    // an interstitial ad.
                    ModuleManager.Instance.windowManager.CloseWindow(selfType);
                    ModuleManager.Instance.windowManager.CloseWindow(WindowType.GameDataIndexWindow);
                    ModuleManager.Instance.advManager.ShowInters();
                });
            }
        }
        // The left list reads this window's rightScrollView back through the window manager, so it
        // is started only after the window's own setup has run.
        Singleton<InterstingAnsewerLeftScrollView>.Instance.Init(Helper.TransformHelper.FindChildByName(transform, "LeftScrollView"));
    }
}

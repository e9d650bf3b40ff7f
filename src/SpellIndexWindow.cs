/*
 * Hosts the spell chapter screen. Each time it is enabled, it plays the opening animation on Body
 * and opens the shared GameDataIndexWindow with its title. The home button closes both of these
 * windows. After the buttons are wired, the left chapter list is set up from the LeftScrollView
 * child.
 */
using Game.View;
using Helper;
using UnityEngine;
using UnityEngine.UI;

public class SpellIndexWindow : BaseWindow
{
    /// <summary>
    /// The child is searched again on every read; nothing is cached.
    /// </summary>
    public Transform rightScrollView
    {
        get { return TransformHelper.FindChildByName(transform, "RightScrollView"); }
    }

    public SpellIndexWindow()
    {
        this.selfType = WindowType.SpellIndexWindow;
        this.scenesType = ScenesType.None;
        this.resident = true;
        this.resName = "SpellWindow/SpellIndexWindow";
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
        ModuleManager.Instance.animationManager.OpenWindowAnimation(TransformHelper.FindChildByName(transform, "Body"));
        ((GameDataIndexWindow)ModuleManager.Instance.windowManager.OpenWindow(WindowType.GameDataIndexWindow)).Init("最强拼字");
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
                buttonList[i].onClick.AddListener(() =>
                {
                    ModuleManager.Instance.windowManager.CloseWindow(selfType);
                    ModuleManager.Instance.windowManager.CloseWindow(WindowType.GameDataIndexWindow);
                });
            }
        }

        // Runs after the button loop and hands the LeftScrollView child to
        // SpellIndexLeftScrollView.
        SpellIndexLeftScrollView.Instance.Init(TransformHelper.FindChildByName(transform, "LeftScrollView"));
    }
}

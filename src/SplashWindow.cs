/*
 * Startup window: it creates a SplashLoading bound to its own transform in Awake and drops that
 * reference in OnDisable.
 */
using Game.Module;
using Game.View;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 启动界面窗口
/// </summary>
public class SplashWindow : BaseWindow
{
    /// <summary>
    /// Holds the loader only between Awake and OnDisable; it is null outside that span.
    /// </summary>
    private SplashLoading splashLoading;
    public SplashWindow() : base()
    {
        selfType = WindowType.SplashWindow;

        scenesType = ScenesType.None;

        resident = false;

        resName = "SplashWindow/SplashWindow";
    }

    public override void Update(float deltaTime)
    {
        base.Update(deltaTime);
    }

    protected override void Awake()
    {
        base.Awake();
        splashLoading = new SplashLoading(transform);
    }

    protected override void OnAddListener()
    {
        base.OnAddListener();
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        splashLoading = null;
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
    }
}

/*
 * Level index for one literacy practice type, opened from the literacy menu with the chosen list.
 * Init hands the list and the LeftScrollView child to the shared LiteracyPracticeLeftScrollView
 * singleton, which builds the entries. Back closes only this window and returns to the menu. Home
 * closes this window, the menu and the shared index window, then shows an interstitial ad.
 */
using Game.View;
using System.Collections.Generic;
using UnityEngine;

public class LiteracyPracticeIndexWindow:BaseWindow
{
    public Transform rightScrollView
    {
        get
        {
            // The child is searched for again on every read of this property. No lookup result is
            // kept.
            return Helper.TransformHelper.FindChildByName(transform, "RightScrollView");
        }
    }

    public LiteracyPracticeIndexWindow()
    {
        this.selfType = WindowType.LiteracyPracticeIndexWindow;
        this.scenesType = ScenesType.None;
        this.resident = true;
        this.resName = "LiteracyPracticeWindow/LiteracyPracticeIndexWindow";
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
        // The opening animation is replayed every time the window is enabled, not only the first
        // time.
        ModuleManager.Instance.animationManager.OpenWindowAnimation(Helper.TransformHelper.FindChildByName(transform, "Body"));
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
                    ModuleManager.Instance.windowManager.CloseWindow(WindowType.LiteracyPracticeFirstWindow);
                    ModuleManager.Instance.windowManager.CloseWindow(WindowType.GameDataIndexWindow);
                    ModuleManager.Instance.advManager.ShowInters();
                });
            }
            else if (buttonList[i].name == "BackBtn")
            {
                buttonList[i].onClick.AddListener(() =>
                {
                    ModuleManager.Instance.windowManager.CloseWindow(selfType);
                });
            }
        }
    }

    public void Init(List<LiteracyPractice> list)
    {
        // The scroll view is a shared singleton, so it must be re-initialised with the new list
        // each time this window opens for a different type.
        Singleton<LiteracyPracticeLeftScrollView>.Instance.Init(Helper.TransformHelper.FindChildByName(transform, "LeftScrollView"), list);
    }
}

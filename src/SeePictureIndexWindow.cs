/*
 * Level index window for one picture category. A chapter list sits on the left and that chapter's
 * levels on the right. Init passes the category's picture list to the shared left scroll view,
 * which builds the chapters. That view then reaches back for rightScrollView to fill in the
 * levels. The window stays resident and closes either to the category menu or all the way home.
 */
using System.Collections.Generic;
using Game.View;
using Helper;
using UnityEngine;
using UnityEngine.UI;

public class SeePictureIndexWindow : BaseWindow
{
    /// <summary>
    /// Looked up by name on every access rather than cached. It is read by the left scroll view
    /// when Init runs.
    /// </summary>
    public Transform rightScrollView { get => transform.FindChildByName("RightScrollView"); }
    public SeePictureIndexWindow()
    {
        selfType = WindowType.SeePictureIndexWindow;
        scenesType = ScenesType.None;
        resident = true;
        resName = "SeePictureWindow/SeePictureIndexWindow";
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
        ModuleManager.Instance.animationManager.OpenWindowAnimation(transform.FindChildByName("Body"));
     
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
                    // Home closes this window, the category menu and the header, then shows an
                    // interstitial ad.
                    ModuleManager.Instance.windowManager.CloseWindow(selfType);
                    ModuleManager.Instance.windowManager.CloseWindow(WindowType.SeePictureFirstWindow);
                    ModuleManager.Instance.windowManager.CloseWindow(WindowType.GameDataIndexWindow);
                    ModuleManager.Instance.advManager.ShowInters();
                });
            }
            else if (buttonList[i].name == "BackBtn")
            {
                buttonList[i].onClick.AddListener(() =>
                {
                    // Back closes only this window, leaving the category menu underneath.
                    ModuleManager.Instance.windowManager.CloseWindow(selfType);              
                });
            }
        }
    }


    /// <summary>
    /// Must be called after the window is open. The left scroll view finds this window through the
    /// window manager to get its right scroll view.
    /// </summary>
    public void Init(List<SeePicture> list)
    {
        SeePictureLeftScrollVIew.Instance.Init(transform.FindChildByName("LeftScrollView"), list);
    }
}

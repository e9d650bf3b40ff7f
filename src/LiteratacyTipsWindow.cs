/*
 * Shows a small pop-up with the current item's Word in "ContentText" and an open animation. Both
 * of its buttons only close it; when the player is on tab 3, they first show the puzzle object
 * again through WanCtrl.PintuGOActive(true).
 */
using DG.Tweening;
using Game.Const;
using Game.View;
using Helper;
using UnityEngine;
using UnityEngine.UI;

public class LiteratacyTipsWindow : BaseWindow
{
    public LiteratacyTipsWindow()
    {
        selfType = WindowType.LiteratacyTipsWindow;
        scenesType = ScenesType.None;
        resident = false;
        resName = "TipsWindow/TipsWindow";
    }

    public override void Update(float deltaTime)
    {
        base.Update(deltaTime);
    }

    protected override void Awake()
    {
        base.Awake();
        ModuleManager.Instance.animationManager.OpenWindowAnimation(transform.FindChildByName("BG"));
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
    /// Call this after opening the pop-up; otherwise ContentText keeps the prefab's text.
    /// </summary>
    public void Init(LiteracyPractice literacyPractice)
    {
        transform.FindChildByName("ContentText").GetComponent<Text>().text = literacyPractice.Word;
    }

    protected override void RegisterUIEvent()
    {
        base.RegisterUIEvent();

        // BackBtn and EnterBtn behave the same. The puzzle object is shown again only for tab 3,
        // because LiteratacyTopButtonManager opens the WanCtrl stage on that tab.
        for (var i = 0; i < buttonList.Length; i++)
        {
            if (buttonList[i].name == "BackBtn")
            {
                buttonList[i].onClick.AddListener(() =>
                {
                    if(Singleton<LiteratacyTopButtonManager>.Instance.currentProgress == 3)
                    {
                        Singleton<WanCtrl>.Instance.PintuGOActive(true);
                    }
                    ModuleManager.Instance.windowManager.CloseWindow(selfType);
                });
            }
            else if (buttonList[i].name == "EnterBtn")
            {
                buttonList[i].onClick.AddListener(() =>
                {
                    if (Singleton<LiteratacyTopButtonManager>.Instance.currentProgress == 3)
                    {
                        Singleton<WanCtrl>.Instance.PintuGOActive(true);
                    }
                    ModuleManager.Instance.windowManager.CloseWindow(selfType);
                });
            }

        }
    }

}

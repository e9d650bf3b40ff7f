/*
 * Entry menu for literacy practice, offering three practice types. Each time it is enabled, it
 * reopens the shared index/currency window with this section's title and replays its opening
 * animation. Picking a type records it in Constants.LiteracyPracticeType and opens the level index
 * window with that type's list. Types 2 and 3 stay behind unlock windows until their gameData
 * flags are set. A gameData listener keeps the done/total labels and lock masks current.
 */
using Game.View;
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class LiteracyPracticeFirstWindow : BaseWindow
{
    public LiteracyPracticeFirstWindow()
    {
        this.selfType = WindowType.LiteracyPracticeFirstWindow;
        this.scenesType = ScenesType.None;
        this.resident = true;
        this.resName = "LiteracyPracticeWindow/LiteracyPracticeFirstWindow";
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
        ((GameDataIndexWindow)ModuleManager.Instance.windowManager.OpenWindow(WindowType.GameDataIndexWindow)).Init("识字练习");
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
            if (buttonList[i].name == "Type1")
            {
                buttonList[i].onClick.AddListener(() => {
                    // The selected type is stored globally before the index window opens, so later
                    // literacy screens can tell which list is in use.
                    Constants.LiteracyPracticeType = 1;
                    LiteracyPracticeIndexWindow index = (LiteracyPracticeIndexWindow)MonoSingleton<WindowManager>.Instance.OpenWindow(WindowType.LiteracyPracticeIndexWindow);
                    index.Init(Constants.literacyPracticeList.Type1);
                });
            }
            else if (buttonList[i].name == "Type2")
            {
                buttonList[i].onClick.AddListener(() => {
                    // While type 2 is locked, the tap opens its unlock window, and
                    // LiteracyPracticeType and the list stay unchanged.
                    if (!Constants.gameData.literatacyType2Unlock)
                    {
                        MonoSingleton<WindowManager>.Instance.OpenWindow(WindowType.LiteratacyUnlockType2Window);
                    }
                    else
                    {
                        Constants.LiteracyPracticeType = 2;
                        LiteracyPracticeIndexWindow index = (LiteracyPracticeIndexWindow)MonoSingleton<WindowManager>.Instance.OpenWindow(WindowType.LiteracyPracticeIndexWindow);
                        index.Init(Constants.literacyPracticeList.Type2);
                    }
                });
            }
            else if (buttonList[i].name == "Type3")
            {
                buttonList[i].onClick.AddListener(() => {
                    // Same gate as type 2, checked against the type 3 unlock flag.
                    if (!Constants.gameData.literatacyType3Unlock)
                    {
                        MonoSingleton<WindowManager>.Instance.OpenWindow(WindowType.LiteratacyUnlockType3Window);
                    }
                    else
                    {
                        Constants.LiteracyPracticeType = 3;
                        LiteracyPracticeIndexWindow index = (LiteracyPracticeIndexWindow)MonoSingleton<WindowManager>.Instance.OpenWindow(WindowType.LiteracyPracticeIndexWindow);
                        index.Init(Constants.literacyPracticeList.Type3);
                    }
                });
            }
            else if (buttonList[i].name == "HomeBtn")
            {
                buttonList[i].onClick.AddListener(() => {
                    // Home closes this menu and the shared index window together, then shows an
                    // interstitial ad.
                    ModuleManager.Instance.windowManager.CloseWindow(selfType);
                    ModuleManager.Instance.windowManager.CloseWindow(WindowType.GameDataIndexWindow);
                    ModuleManager.Instance.advManager.ShowInters();
                });
            }
        }

        // The listener is added here, alongside the buttons. The immediate Dispatch fills the
        // labels at once, and any later gameData dispatch refreshes them.
        ModuleManager.Instance.gameDataEvent.AddEventListener(EventId.gameData, Init);
        ModuleManager.Instance.gameDataEvent.Dispatch(EventId.gameData);
    }

    /// <summary>
    /// The event's string argument is ignored. Each label shows the cleared count over the list
    /// size, for example "3/20".
    /// </summary>
    private void Init(string str)
    {
        Helper.TransformHelper.FindChildByName(transform, "Type1Text").GetComponent<Text>().text =
            string.Format("{0}/{1}",Constants.gameData.LiteracyType1BreakThroughCount, Constants.literacyPracticeList.Type1.Count);
        Helper.TransformHelper.FindChildByName(transform, "Type2Text").GetComponent<Text>().text =
            string.Format("{0}/{1}", Constants.gameData.LiteracyType2BreakThroughCount, Constants.literacyPracticeList.Type2.Count);
        Helper.TransformHelper.FindChildByName(transform, "Type3Text").GetComponent<Text>().text =
            string.Format("{0}/{1}", Constants.gameData.LiteracyType3BreakThroughCount, Constants.literacyPracticeList.Type3.Count);
        // Masks are only ever hidden here, never shown again, so an unlocked type stays visibly
        // unlocked.
        if (Constants.gameData.literatacyType3Unlock)
        {
            Helper.TransformHelper.FindChildByName(transform, "Mask3").gameObject.SetActive(false);
        }
        if (Constants.gameData.literatacyType2Unlock)
        {
            Helper.TransformHelper.FindChildByName(transform, "Mask2").gameObject.SetActive(false);
        }
    }
}

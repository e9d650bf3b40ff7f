/*
 * Category menu for the picture-recognition mode, with three categories. Each has a progress label
 * and, for categories two and three, an unlock gate. Picking an open category sets
 * Constants.SeePictureType and opens the level index window with that category's picture list. The
 * scroll views there read this type to find the player's progress. Picking a locked category opens
 * its unlock window instead. The window stays resident and redraws its labels and masks on every
 * gameData event.
 */
using Game.View;
using Helper;
using UnityEngine;
using UnityEngine.UI;

public class SeePictureFirstWindow : BaseWindow
{
    public SeePictureFirstWindow()
    {
        selfType = WindowType.SeePictureFirstWindow;
        scenesType = ScenesType.None;
        // Resident, so the instance is kept after closing. OnEnable therefore runs again each time
        // the window is reopened.
        resident = true;
        resName = "SeePictureWindow/SeePictureFirstWindow";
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
        // Each time the window is shown, it replays the opening animation and opens the
        // GameDataIndexWindow header with a fixed title.
        ModuleManager.Instance.animationManager.OpenWindowAnimation(transform.FindChildByName("Body"));
        GameDataIndexWindow gameDataIndexWindow = (GameDataIndexWindow)ModuleManager.Instance.windowManager.OpenWindow(WindowType.GameDataIndexWindow);
        gameDataIndexWindow.Init("看图识物");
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
                buttonList[i].onClick.AddListener(() =>
                {
                    // SeePictureType must be set before opening the index window, because the left
                    // and right scroll views choose the progress counter by this value.
                    Constants.SeePictureType = 1;
                    SeePictureIndexWindow seePictureIndexWindow = (SeePictureIndexWindow)WindowManager.Instance.OpenWindow(WindowType.SeePictureIndexWindow);
                    seePictureIndexWindow.Init(Constants.seePicturesList.Type1);
                });
            }
            else if (buttonList[i].name == "Type2")
            {
                buttonList[i].onClick.AddListener(() =>
                {
                    // Animals (category 2) are gated by seePictureUnlockAnimals. When the flag is
                    // false, only the unlock window opens and SeePictureType is left unchanged.
                    if (Constants.gameData.seePictureUnlockAnimals)
                    {
                        Constants.SeePictureType = 2;
                        SeePictureIndexWindow seePictureIndexWindow = (SeePictureIndexWindow)WindowManager.Instance.OpenWindow(WindowType.SeePictureIndexWindow);
                        seePictureIndexWindow.Init(Constants.seePicturesList.Type2);
                    }
                    else
                    {
                        ModuleManager.Instance.windowManager.OpenWindow(WindowType.SeePictureUnlockAnimalsWindow);
                    }
                   
                });
            }
            else if (buttonList[i].name == "Type3")
            {
                buttonList[i].onClick.AddListener(() =>
                {
                    // Category 3 is gated by seePictureUnlockWord in the same way.
                    if (Constants.gameData.seePictureUnlockWord)
                    {
                        Constants.SeePictureType = 3;
                        SeePictureIndexWindow seePictureIndexWindow = (SeePictureIndexWindow)WindowManager.Instance.OpenWindow(WindowType.SeePictureIndexWindow);
                        seePictureIndexWindow.Init(Constants.seePicturesList.Type3);
                    }
                    else
                    {
                         ModuleManager.Instance.windowManager.OpenWindow(WindowType.SeePictureUnlockWordWindow);
                    }
                    
                });
            }
            else if (buttonList[i].name == "HomeBtn")
            {
                buttonList[i].onClick.AddListener(() =>
                {
                    // Going home closes both this window and the header opened in OnEnable, then
                    // shows an interstitial ad.
                    ModuleManager.Instance.windowManager.CloseWindow(selfType);
                    ModuleManager.Instance.windowManager.CloseWindow(WindowType.GameDataIndexWindow);
                    ModuleManager.Instance.advManager.ShowInters();
                });
            }
        }
        // Registering and then dispatching right away draws the labels at once. Any later gameData
        // broadcast, such as after unlocking a category, redraws them.
        ModuleManager.Instance.gameDataEvent.AddEventListener(EventId.gameData, Init);
        ModuleManager.Instance.gameDataEvent.Dispatch(EventId.gameData);
    }

    /// <summary>
    /// The string argument is only there to match the event callback signature and is not used.
    /// </summary>
    private void Init(string str)
    {
        // Each label is cleared count over total. For example, 12 cleared out of 30 pictures shows
        // "12/30".
        transform.FindChildByName("Type1Text").GetComponent<Text>().text = string.Format("{0}/{1}",Constants.gameData.SeePictureType1BreakThroughCount,Constants.seePicturesList.Type1.Count);
        transform.FindChildByName("Type2Text").GetComponent<Text>().text = string.Format("{0}/{1}", Constants.gameData.SeePictureType2BreakThroughCount, Constants.seePicturesList.Type2.Count);
        transform.FindChildByName("Type3Text").GetComponent<Text>().text = string.Format("{0}/{1}", Constants.gameData.SeePictureType3BreakThroughCount, Constants.seePicturesList.Type3.Count);

        // Masks are only hidden here, never shown again. Once a category is unlocked, its mask
        // stays off while the window exists.
        if (Constants.gameData.seePictureUnlockWord)
        {
            transform.FindChildByName("Mask3").gameObject.SetActive(false);
        }

        if (Constants.gameData.seePictureUnlockAnimals)
        {
            transform.FindChildByName("Mask2").gameObject.SetActive(false);
        }

        



    }



}

/*
 * Offers a chest. Wiring the buttons resets the saved chest progress to zero. OpenBtn plays a
 * rewarded video and, on RewardSuccess, closes this window and opens the chest window for the game
 * named by Constants.treasureBoxType. It then calls that window's Init to roll and award coins.
 * BackBtn just closes, with the progress already reset.
 */
using DG.Tweening;
using Game.Module;
using Game.View;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 宝箱界面提示
/// </summary>
public class TreasureBoxWindow : BaseWindow
{
    public TreasureBoxWindow() : base()
    {
        selfType = WindowType.TreasureBoxWindow;

        scenesType = ScenesType.None;

        resident = false;

        // Its own prefab, separate from the OpenTreasureBoxWindow prefab loaded by the four reward
        // windows.
        resName = "TreasureBoxWindow/TreasureBoxWindow";
    }

    public override void Update(float deltaTime)
    {
        base.Update(deltaTime);
    }

    protected override void Awake()
    {
        base.Awake();
        ModuleManager.Instance.animationManager.OpenWindowAnimation(Helper.TransformHelper.FindChildByName(transform, "BG"));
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

    protected override void RegisterUIEvent()
    {
        base.RegisterUIEvent();
        // The reset is saved and broadcast while the buttons are wired, before any press. The
        // progress is therefore cleared whether the player opens the chest or backs out.
        Constants.gameData.treasureBoxProgress = 0;
        ModuleManager.Instance.iOManager.SaveGameData();
        ModuleManager.Instance.gameDataEvent.Dispatch(EventId.gameData);
        for (int i = 0; i < buttonList.Length; i++)
        {
            if (buttonList[i].name == "BackBtn")
            {
                buttonList[i].onClick.AddListener(() =>
                {
                    ModuleManager.Instance.windowManager.CloseWindow(selfType);
                });
            }
            else if (buttonList[i].name == "OpenBtn")
            {
                buttonList[i].onClick.AddListener(() =>
                {
                    // Starting the video gives no coins by itself; only the RewardSuccess handler
                    // below leads to a reward.
                    ModuleManager.Instance.advManager.ShowVideo();
                    // Clearing the RewardSuccess listeners before adding keeps repeated presses
                    // from stacking several reward handlers.
                    ModuleManager.Instance.adEvent.RemoveEventListener(AdEventId.RewardSuccess);
                    ModuleManager.Instance.adEvent.AddEventListener(AdEventId.RewardSuccess, value =>
                    {
                        // The handler closes this window first, then opens the one reward window
                        // matching the type. For example, TreasureBoxType.Spell opens
                        // OpenTreasureBoxSpellWindow, whose Init draws from entries 0 to 2.
                        ModuleManager.Instance.windowManager.CloseWindow(selfType);
                        // If treasureBoxType matches none of the four cases, the handler only
                        // closes this window.
                        if (Constants.treasureBoxType == TreasureBoxType.Spell)
                        {
                            OpenTreasureBoxSpellWindow spellWindow = (OpenTreasureBoxSpellWindow)ModuleManager.Instance.windowManager.OpenWindow(WindowType.OpenTreasureBoxSpellWindow);
                            spellWindow.Init();
                        }
                        else if (Constants.treasureBoxType == TreasureBoxType.LiteracyPractice)
                        {
                            OpenTreasureBoxLiteracyWindow literacyWindow = (OpenTreasureBoxLiteracyWindow)ModuleManager.Instance.windowManager.OpenWindow(WindowType.OpenTreasureBoxLiteracyWindow);
                            literacyWindow.Init();
                        }
                        else if (Constants.treasureBoxType == TreasureBoxType.SeePicture)
                        {
                            OpenTreasureBoxSeePictureWindow seePictureWindow = (OpenTreasureBoxSeePictureWindow)ModuleManager.Instance.windowManager.OpenWindow(WindowType.OpenTreasureBoxSeePictureWindow);
                            seePictureWindow.Init();
                        }
                        else if (Constants.treasureBoxType == TreasureBoxType.InterstingAnswer)
                        {
                            OpenTreasureBoxInterstingAnswerWindow interstingAnswerWindow = (OpenTreasureBoxInterstingAnswerWindow)ModuleManager.Instance.windowManager.OpenWindow(WindowType.OpenTreasureBoxInterstingAnswerWindow);
                            interstingAnswerWindow.Init();
                        }
                    });
                });
            }
        }
    }
}

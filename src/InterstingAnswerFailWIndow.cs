/*
 * Fail screen shown after a wrong quiz answer. It offers three ways out: watching a rewarded video
 * to see the explanation, retrying the same question, or going back to the chapter index. Init
 * must run right after OpenWindow, because every button handler reads the stored index and
 * question only when it is clicked. Each path closes this window through windowManager before
 * opening the next one.
 */
using Game.View;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class InterstingAnswerFailWIndow : BaseWindow
{
    private int index;
    private InterestingQuestion InterestingQuestion;
    public InterstingAnswerFailWIndow()
    {
        this.selfType = WindowType.InterstingAnswerFailWIndow;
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
        ModuleManager.Instance.animationManager.OpenWindowAnimation(Helper.TransformHelper.FindChildByName(transform,"Body"));
        // The tips button only works through a video ad, so it is shown only while ads are
        // switched on in advManager.
        Helper.TransformHelper.FindChildByName(transform, "TipsBtn").gameObject.SetActive(ModuleManager.Instance.advManager.isOpenAdv);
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

    public void Init(int index,InterestingQuestion InterestingQuestion)
    {
        this.index = index;
        this.InterestingQuestion = InterestingQuestion;
    }

    protected override void RegisterUIEvent()
    {
        base.RegisterUIEvent();
        for (int i = 0; i < buttonList.Length; i++)
        {
            if (buttonList[i].name == "TipsBtn")
            {
                buttonList[i].onClick.AddListener(() => {
                    ModuleManager.Instance.advManager.ShowVideo();
                    // RewardSuccess is cleared before this handler is registered. Without that,
                    // each tap would add another handler, and one reward would open the tips
                    // window several times.
                    ModuleManager.Instance.adEvent.RemoveEventListener(AdEventId.RewardSuccess);
                    ModuleManager.Instance.adEvent.AddEventListener(AdEventId.RewardSuccess, value =>
                    {
                        // The window closes itself and then opens the tips window with the
                        // question stored by Init, so the explanation is about the question that
                        // was just missed.
                        ModuleManager.Instance.windowManager.CloseWindow(selfType);
                        InterstingAnswerTipsWindow window = (InterstingAnswerTipsWindow)ModuleManager.Instance.windowManager.OpenWindow(WindowType.InterstingAnswerTipsWindow);
                        window.Init(InterestingQuestion);
                    });
                });
            }
            else if (buttonList[i].name == "AgainBtn")
            {
                buttonList[i].onClick.AddListener(() => {
                    // A retry costs power. With none left, this window stays open and the
                    // power-shortage window opens on top of it.
                    if (Constants.gameData.power > 0)
                    {
                        ModuleManager.Instance.windowManager.CloseWindow(selfType);
                        InterstingAnswerWindow window = (InterstingAnswerWindow)ModuleManager.Instance.windowManager.OpenWindow(WindowType.InterstingAnswerWindow);
                        // Init is called without its second argument, so isDeletePower defaults to
                        // true and the retry charges power again.
                        window.Init(index);
                    }
                    else
                    {
                        ModuleManager.Instance.windowManager.OpenWindow(WindowType.PowerNotEnoughWindow);
                    }
                });
            }
            else if (buttonList[i].name == "BackBtn")
            {
                buttonList[i].onClick.AddListener(() => {
                    ModuleManager.Instance.windowManager.CloseWindow(selfType);
                    // Going back returns to the chapter/level index window instead of reopening
                    // the question.
                    ModuleManager.Instance.windowManager.OpenWindow(WindowType.GameDataIndexWindow);
                });
            }
        }
    }
}

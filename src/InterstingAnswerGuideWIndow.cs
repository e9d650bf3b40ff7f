/*
 * Runs the quiz mode's first-question guide. Init binds the window's "Item" button and sets the
 * label to OptionB of the given question. Clicking the item gives it the sprite of "RightImage"
 * and starts the quiz window's Success coroutine. It then closes this guide, sets the
 * interstingAnswer guide flag and saves guide state.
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

public class InterstingAnswerGuideWIndow : BaseWindow
{
    public InterstingAnswerGuideWIndow() : base()
    {
        selfType = WindowType.InterstingAnswerGuideWIndow;
        scenesType = ScenesType.None;
        resident = false;
        resName = "GuideWindow/InterstingAnswerGuideWIndow";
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
    }

    protected override void OnRemoveListener()
    {
        base.OnRemoveListener();
    }

    protected override void RegisterUIEvent()
    {
        base.RegisterUIEvent();
    }

    public void Init(InterestingQuestion interestingQuestion, InterstingAnswerWindow interstingAnswerWindow)
    {
        GameObject gameObject = Helper.TransformHelper.FindChildByName(transform, "Item").gameObject;
        // The listener is added on each Init call. Calling Init twice on the same instance would
        // run the success steps twice per click.
        gameObject.GetComponent<Button>().onClick.AddListener(delegate()
        {
            gameObject.GetComponent<Image>().sprite = Helper.TransformHelper.FindChildByName(transform, "RightImage").GetComponent<Image>().sprite;
            // The coroutine runs on ModuleManager and not on this window, which is closed on the
            // very next line.
            ModuleManager.Instance.StartCoroutine(interstingAnswerWindow.Success());
            ModuleManager.Instance.windowManager.CloseWindow(selfType);
            Constants.guide.interstingAnswer = true;
            ModuleManager.Instance.guideManager.WriteGuide();
        });
        // The label shows OptionB. It is the only option this guide offers.
        Helper.TransformHelper.FindChildByName(transform, "Text").GetComponent<Text>().text = interestingQuestion.OptionB;
    }
}

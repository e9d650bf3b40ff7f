/*
 * Displays the explanation and the correct option text for one quiz question. The quiz window
 * opens it after spending a tips item, and the fail window opens it after a rewarded video. Both
 * call Init right after OpenWindow.
 */
using Game.View;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the explanation and the right option for one quiz item; both buttons just close it.
/// </summary>
public class InterstingAnswerTipsWindow : BaseWindow
{
    public InterstingAnswerTipsWindow()
    {
        this.selfType = WindowType.InterstingAnswerTipsWindow;
        this.scenesType = ScenesType.None;
        this.resident = false;
        this.resName = "TipsWindow/InterstingAnswerTipsWindow";
    }

    public override void Update(float deltaTime)
    {
        base.Update(deltaTime);
    }
    protected override void Awake()
    {
        base.Awake();
        ModuleManager.Instance.animationManager.OpenWindowAnimation(Helper.TransformHelper.FindChildByName(transform,"BG"));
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

    public void Init(InterestingQuestion interestingQuestion)
    {
        // Why holds the explanation text and is shown as-is.
        Helper.TransformHelper.FindChildByName(transform, "Why").GetComponent<Text>().text = interestingQuestion.Why;
        string[] options = { interestingQuestion.OptionA, interestingQuestion.OptionB, interestingQuestion.OptionC, interestingQuestion.OptionD };
        // RightAnswer is parsed as an InterstingAnswerEnum name, and the enum's int value indexes
        // the options array. A through D must therefore map to 0 through 3, so "C" shows OptionC.
        // Enum.Parse throws if the string is not a member name.
        Helper.TransformHelper.FindChildByName(transform, "Answer").GetComponent<Text>().text = options[(int)System.Enum.Parse(typeof(InterstingAnswerEnum), interestingQuestion.RightAnswer)];
    }

    protected override void RegisterUIEvent()
    {
        base.RegisterUIEvent();
        for (int i = 0; i < buttonList.Length; i++)
        {
            if (buttonList[i].name == "BackBtn")
            {
                buttonList[i].onClick.AddListener(() =>
                {
                    ModuleManager.Instance.windowManager.CloseWindow(selfType);
                });
            }
            else if (buttonList[i].name == "EnterBtn")
            {
                buttonList[i].onClick.AddListener(() =>
                {
                    ModuleManager.Instance.windowManager.CloseWindow(selfType);
                });
            }
        }
    }
}

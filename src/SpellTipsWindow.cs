/*
 * Shows a hint popup that holds a puzzle's answer. SpellFailWindow opens it after a rewarded video
 * and calls Init with the puzzle. Init writes the answer into ContentText, and both the back and
 * enter buttons only close the popup.
 */
using Game.View;
using Helper;
using UnityEngine;
using UnityEngine.UI;

public class SpellTipsWindow : BaseWindow
{
    public SpellTipsWindow()
    {
        this.selfType = WindowType.SpellTipsWindow;
        this.scenesType = ScenesType.None;
        this.resident = false;
        this.resName = "TipsWindow/TipsWindow";
    }

    public override void Update(float deltaTime)
    {
        base.Update(deltaTime);
    }

    protected override void Awake()
    {
        base.Awake();
        ModuleManager.Instance.animationManager.OpenWindowAnimation(TransformHelper.FindChildByName(transform, "BG"));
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
    /// Only the puzzle's answer is shown; its other fields are not read.
    /// </summary>
    public void Init(StrongestSpelling strongestSpelling)
    {
        TransformHelper.FindChildByName(transform, "ContentText").GetComponent<Text>().text =
            strongestSpelling.Answer;
    }

    protected override void RegisterUIEvent()
    {
        base.RegisterUIEvent();

        for (int i = 0; i < buttonList.Length; i++)
        {
            // Both named buttons do the same thing; a button with any other name gets no handler.
            if (buttonList[i].name == "BackBtn")
            {
                buttonList[i].onClick.AddListener(() => { ModuleManager.Instance.windowManager.CloseWindow(selfType); }
                );
            }
            else if (buttonList[i].name == "EnterBtn")
            {
                buttonList[i].onClick.AddListener(() => { ModuleManager.Instance.windowManager.CloseWindow(selfType); }
                );
            }
        }
    }
}

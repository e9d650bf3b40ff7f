using Game.View;
using Helper;

/// <summary>
/// 金币不足提示，点按钮关闭
/// </summary>
public class CoinNotEnoughTipsWindow : BaseWindow
{
    public CoinNotEnoughTipsWindow()
    {
        selfType = WindowType.CoinNotEnoughTipsWindow;
        scenesType = ScenesType.Tips;
        resident = false;
        resName = "NotEnoughWindow/CoinNotEnoughTipsWindow";
    }

    protected override void Awake()
    {
        base.Awake();
        ModuleManager.Instance.animationManager.OpenWindowAnimation(TransformHelper.FindChildByName(transform, "BG"));
    }

    protected override void RegisterUIEvent()
    {
        base.RegisterUIEvent();
        for (int i = 0; i < buttonList.Length; i++)
        {
            if (buttonList[i].name == "CloseBtn")
            {
                buttonList[i].onClick.AddListener(() =>
                {
                    ModuleManager.Instance.windowManager.CloseWindow(selfType);
                });
            }
        }
    }
}

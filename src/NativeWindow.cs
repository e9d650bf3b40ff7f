using Game.View;
using Helper;

/// <summary>
/// 原生广告底板，点按钮关闭
/// </summary>
public class NativeWindow : BaseWindow
{
    public NativeWindow()
    {
        selfType = WindowType.NativeWindow;
        scenesType = ScenesType.Tips;
        resident = false;
        resName = "NativeWindow/NativeWindow";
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

using Game.View;

/// <summary>
/// 原生广告底板，点按钮关闭
/// </summary>
public class NativeWindow : NoticeWindow
{
    public NativeWindow()
    {
        selfType = WindowType.NativeWindow;
        scenesType = ScenesType.Tips;
        resident = false;
        resName = "NativeWindow/NativeWindow";
    }
}

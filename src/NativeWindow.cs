/*
 * Sets up a non-resident notice on the Tips layer that backs the native ad; closing it destroys
 * the instance.
 */
using Game.View;

/// <summary>
/// 原生广告底板，随原生广告打开和关闭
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

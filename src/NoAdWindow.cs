/*
 * Sets up a non-resident "no ad" notice on the Tips layer; closing it destroys the instance.
 */
using Game.View;

/// <summary>
/// 暂无广告提示，点按钮关闭
/// </summary>
public class NoAdWindow : NoticeWindow
{
    public NoAdWindow()
    {
        selfType = WindowType.NoAdWindow;
        scenesType = ScenesType.Tips;
        resident = false;
        resName = "NotEnoughWindow/NoAdWindow";
    }
}

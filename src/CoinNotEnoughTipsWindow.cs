/*
 * Sets up a non-resident notice on the Tips layer, so closing it destroys the instance; its
 * CloseBtn closes it.
 */
using Game.View;

/// <summary>
/// 金币不足提示，点按钮关闭
/// </summary>
public class CoinNotEnoughTipsWindow : NoticeWindow
{
    public CoinNotEnoughTipsWindow()
    {
        selfType = WindowType.CoinNotEnoughTipsWindow;
        scenesType = ScenesType.Tips;
        resident = false;
        resName = "NotEnoughWindow/CoinNotEnoughTipsWindow";
    }
}

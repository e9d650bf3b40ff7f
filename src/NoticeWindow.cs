/*
 * Base for popup notices. When an instance is created, it plays the open animation on its child BG
 * and makes every button named CloseBtn close this window's selfType. Both steps run once per
 * instantiation, so a resident notice that is reopened does not animate again.
 */
using Game.View;
using Helper;

/// <summary>
/// 提示窗口：弹出动画，点CloseBtn关闭
/// </summary>
public class NoticeWindow : BaseWindow
{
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
            // Matches every button named CloseBtn, inactive ones included, since buttonList holds
            // buttons on hidden children too.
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

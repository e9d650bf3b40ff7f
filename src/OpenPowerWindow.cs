/*
 * Shows how much power a video restored and applies it at once. Init, run at the end of
 * RegisterUIEvent, adds watchVideoRewardPower to the player's power and stops the power timer when
 * the total reaches maxPower. It then saves and dispatches both PowerTimer and gameData. The two
 * buttons only close windows, and the home button also closes SpellIndexWindow.
 */
using DG.Tweening;
using Game.View;
using Helper;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 恢复体力弹窗
/// </summary>
public class OpenPowerWindow : BaseWindow
{
    /// <summary>
    ///类型 
    /// </summary>
    public OpenPowerWindow()
    {
        selfType = WindowType.OpenPowerWindow;
        scenesType = ScenesType.Tips;
        resident = false;
        resName = "NotEnoughWindow/OpenPowerWindow";
    }

    public override void Update(float deltaTime)
    {
        base.Update(deltaTime);
    }
    protected override void Awake()
    {
        base.Awake();
        MonoSingleton<ModuleManager>.Instance.animationManager.OpenWindowAnimation(TransformHelper.FindChildByName(transform, "BG"));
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
    /// 注册事件
    /// </summary>
    protected override void RegisterUIEvent()
    {
        base.RegisterUIEvent();

        for (int i = 0; i < buttonList.Length; i++)
        {
            //返回首页
            if (buttonList[i].name == "HomeBtn")
            {
                buttonList[i].onClick.AddListener(() =>
                {
                    // Closes SpellIndexWindow as well as this window, whereas the back button
                    // closes only this one.
                    MonoSingleton<ModuleManager>.Instance.windowManager.CloseWindow(WindowType.SpellIndexWindow);
                    MonoSingleton<ModuleManager>.Instance.windowManager.CloseWindow(selfType);
                });
            }
            //返回上一关
            else if (buttonList[i].name == "BackBtn")
            {
                buttonList[i].onClick.AddListener(() =>
                {
                    MonoSingleton<ModuleManager>.Instance.windowManager.CloseWindow(selfType);
                });
            }
        }
        Init();
    }
    private void Init()
    {
        TransformHelper.FindChildByName(transform, "PowerText").GetComponent<Text>().text = string.Format("{0}", Constants.gameData.watchVideoRewardPower);
        // The sum is not clamped: power 6 plus a reward of 5 with maxPower 8 stores 11, and the
        // timer is stopped because 11 >= 8.
        Constants.gameData.power += Constants.gameData.watchVideoRewardPower;
        if (Constants.gameData.power >= Constants.maxPower)
        {
            MonoSingleton<ModuleManager>.Instance.powerTimer.StopTime();
        }
        // The save happens first and both events follow, so listeners that read the game data see
        // the increased power.
        MonoSingleton<ModuleManager>.Instance.iOManager.SaveGameData();
        MonoSingleton<ModuleManager>.Instance.gameDataEvent.Dispatch(EventId.PowerTimer);
        MonoSingleton<ModuleManager>.Instance.gameDataEvent.Dispatch(EventId.gameData);
    }
}

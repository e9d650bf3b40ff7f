/*
 * Keeps a single instance of every window type, all created up front, and routes window access
 * through that table. Callers open, fetch or close a window by WindowType; a type that was never
 * registered yields null or no action. Each frame only visible windows receive Update with the
 * frame's delta time. Windows tagged with a ScenesType can be preloaded together or closed
 * together for one scene.
 */
using UnityEngine;
using System.Collections.Generic;
using Game.View;
public class WindowManager : MonoSingleton<WindowManager>
{


    /// <summary>
    /// Keyed by WindowType; each value is the one instance that OpenWindow and GetWindow hand out,
    /// so state set on a window stays between opens.
    /// </summary>
    private Dictionary<WindowType, BaseWindow> windowDIC = new Dictionary<WindowType, BaseWindow>();

    /// <summary>
    /// Every window object is built when the manager is, whether or not it is ever shown.
    /// </summary>
    public WindowManager()
    {
        // Dictionary.Add throws ArgumentException on a repeated key, so registering one WindowType
        // twice fails the constructor; a WindowType with no line here is simply never found.
        windowDIC.Add(WindowType.IndexWindow, new IndexWindow());
        windowDIC.Add(WindowType.SpellWindow, new SpellWindow());
        windowDIC.Add(WindowType.SpellIndexWindow, new SpellIndexWindow());
        windowDIC.Add(WindowType.SplashWindow, new SplashWindow());
        windowDIC.Add(WindowType.SpellSuccessWindow, new SpellSuccessWindow());
        windowDIC.Add(WindowType.SpellFailWindow, new SpellFailWindow());
        windowDIC.Add(WindowType.GameDataWindow, new GameDataWindow());
        windowDIC.Add(WindowType.SpellTipsWindow, new SpellTipsWindow());
        windowDIC.Add(WindowType.TreasureBoxWindow, new TreasureBoxWindow());
        windowDIC.Add(WindowType.OpenTreasureBoxSpellWindow, new OpenTreasureBoxSpellWindow());
        windowDIC.Add(WindowType.OpenPowerWindow, new OpenPowerWindow());
        windowDIC.Add(WindowType.GameDataIndexWindow, new GameDataIndexWindow());
        windowDIC.Add(WindowType.LiteracyPracticeFirstWindow, new LiteracyPracticeFirstWindow());
        windowDIC.Add(WindowType.LiteracyPracticeIndexWindow, new LiteracyPracticeIndexWindow());
        windowDIC.Add(WindowType.LiteracyWindow, new LiteracyWindow());
        windowDIC.Add(WindowType.LiteratacySuccessWindow, new LiteratacySuccessWindow());
        windowDIC.Add(WindowType.LiteratacyTipsWindow, new LiteratacyTipsWindow());
        windowDIC.Add(WindowType.LiteracyFailWindow, new LiteracyFailWindow());
        windowDIC.Add(WindowType.LiteratacyUnlockType3Window, new LiteratacyUnlockType3Window());
        windowDIC.Add(WindowType.LiteratacyUnlockType2Window, new LiteratacyUnlockType2Window());
        windowDIC.Add(WindowType.OpenTreasureBoxLiteracyWindow, new OpenTreasureBoxLiteracyWindow());
        windowDIC.Add(WindowType.SeePictureFirstWindow, new SeePictureFirstWindow());
        windowDIC.Add(WindowType.SeePictureIndexWindow, new SeePictureIndexWindow());
        windowDIC.Add(WindowType.SeePictureWindow, new SeePictureWindow());
        windowDIC.Add(WindowType.SeePictureFailWindow, new SeePictureFailWindow());
        windowDIC.Add(WindowType.SeePictureTipsWindow, new SeePictureTipsWindow());
        windowDIC.Add(WindowType.SeePictureSuccesssWindow, new SeePictureSuccesssWindow());
        windowDIC.Add(WindowType.OpenTreasureBoxSeePictureWindow, new OpenTreasureBoxSeePictureWindow());
        windowDIC.Add(WindowType.SeePictureUnlockWordWindow, new SeePictureUnlockWordWindow());
        windowDIC.Add(WindowType.SeePictureUnlockAnimalsWindow, new SeePictureUnlockAnimalsWindow());
        windowDIC.Add(WindowType.InterstingAnswerIndexWindow, new InterstingAnswerIndexWindow());
        windowDIC.Add(WindowType.InterstingAnswerWindow, new InterstingAnswerWindow());
        windowDIC.Add(WindowType.InterstingAnswerTipsWindow, new InterstingAnswerTipsWindow());
        windowDIC.Add(WindowType.InterstingAnswerSuccessWindow, new InterstingAnswerSuccessWindow());
        windowDIC.Add(WindowType.InterstingAnswerFailWIndow, new InterstingAnswerFailWIndow());
        windowDIC.Add(WindowType.OpenTreasureBoxInterstingAnswerWindow, new OpenTreasureBoxInterstingAnswerWindow());
        windowDIC.Add(WindowType.SettingsWindow, new SettingsWindow());
        windowDIC.Add(WindowType.DailyTaskWindow, new DailyTaskWindow());
        windowDIC.Add(WindowType.RewardWindow, new RewardWindow());
        windowDIC.Add(WindowType.SigninWindow, new SigninWindow());
        windowDIC.Add(WindowType.ShopWindow, new ShopWindow());
        windowDIC.Add(WindowType.DailyTaskRewardWindow, new DailyTaskRewardWindow());
        windowDIC.Add(WindowType.IndexGuideWindow, new IndexGuideWindow());
        windowDIC.Add(WindowType.SeePictureGuideWindow, new SeePictureGuideWindow());
        windowDIC.Add(WindowType.InterstingAnswerGuideWIndow, new InterstingAnswerGuideWIndow());
        windowDIC.Add(WindowType.LteratacyGuideWindow, new LteratacyGuideWindow());
        windowDIC.Add(WindowType.PowerNotEnoughWindow, new PowerNotEnoughWindow());
        windowDIC.Add(WindowType.CoinNotEnoughWindow, new CoinNotEnoughWindow());
        windowDIC.Add(WindowType.CoinNotEnoughTipsWindow, new CoinNotEnoughTipsWindow());
        windowDIC.Add(WindowType.TipsNotEnoughWindow, new TipsNotEnoughWindow());
        windowDIC.Add(WindowType.JumpNotEnoughWindow, new JumpNotEnoughWindow());
        // Opened by AdvManager when a rewarded ad fails.
        windowDIC.Add(WindowType.NoAdWindow, new NoAdWindow());
        windowDIC.Add(WindowType.NativeWindow, new NativeWindow());
        windowDIC.Add(WindowType.PrivacyWindow, new PrivacyWindow());

    }

    public void Update()
    {
        // Walks every registered window each frame; the IsVisible check skips the hidden ones.
        foreach (var window in windowDIC.Values)
        {
            if (window.IsVisible())
            {
                // Passes the seconds elapsed since the previous frame.
                window.Update(Time.deltaTime);
            }
        }
    }


    /// <summary>
    /// 根据类型获取window，并且显示
    /// </summary>
    public BaseWindow OpenWindow(WindowType type)
    {
        BaseWindow baseWindow;
        // TryGetValue avoids the KeyNotFoundException the indexer would throw for an unregistered
        // type.
        if (windowDIC.TryGetValue(type, out baseWindow))
        {
            baseWindow.Open();
            return baseWindow;
            
        }
        // Null means the type has no entry; callers that use the result must check for it, though
        // AdvManager discards it.
        return null;

    }

    /// <summary>
    /// 根据类型获取window
    /// </summary>
    public BaseWindow GetWindow(WindowType type)
    {
        BaseWindow baseWindow;
        if (windowDIC.TryGetValue(type, out baseWindow))
        {
            return baseWindow;

        }
        // Same null result as OpenWindow for a type that was never registered.
        return null;

    }

    /// <summary>
    /// 根据类型获取window，并且关闭
    /// </summary>
    public void CloseWindow(WindowType type)
    {
        BaseWindow baseWindow;
        if (windowDIC.TryGetValue(type, out baseWindow))
        {
            // Passes false as isDestroy, so a single close never requests destruction; only
            // HideAllWindow can pass true.
            baseWindow.Close(false);
            
        }

    }

    /// <summary>
    /// 预加载指定场景的窗口
    /// </summary>
    public void PreLoadWindow(ScenesType type)
    {

        // Scans all windows rather than an index per scene, so each call touches every registered
        // window.
        foreach (var window in windowDIC.Values)
        {
            // Only windows whose GetScenesType matches are preloaded; the rest are left untouched.
            if(window.GetScenesType() == type)
                window.PreLoad();
        }
        

    }

    /// <summary>
    /// 关闭指定场景窗口
    /// </summary>
    public void HideAllWindow(ScenesType type, bool isDestroy = false)
    {
        foreach (var window in windowDIC.Values)
        {
            // Each matching window is closed whether or not it is visible, and isDestroy is
            // forwarded unchanged to every one of them.
            if (window.GetScenesType() == type)
                window.Close( isDestroy);
        }
    }

}

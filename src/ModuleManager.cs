/*
 * Scene entry component that builds every manager in Awake and survives scene loads. Plain classes
 * are created with new, while component managers come from their MonoSingleton Instance, which
 * finds an existing one or creates it. Other code reaches all of them through
 * ModuleManager.Instance. Because this component already sits in the scene, MonoSingleton finds it
 * instead of creating a second one. The order of creation matters, because some managers use
 * earlier ones as they start.
 */
using Game.Event;
using Game.Module;
using UnityEngine;

/// <summary>
/// 游戏入口，放在场景里。创建各个管理器，然后打开启动界面
/// </summary>
public class ModuleManager : MonoSingleton<ModuleManager>
{
    public WindowManager windowManager;
    public ResManager resManager;
    public IOManager iOManager;
    public JsonManager jsonManager;
    public SettingsManager settingsManager;
    public SignManager signManager;
    public GuideManager guideManager;
    public DailyTaskManager dailyTaskManager;
    public PoolManager poolManager;
    public ComponentsScriptsPoolManager componentsScriptsPoolManager;
    /// <summary>
    /// Carries the EventId events, while adEvent below carries the AdEventId names; the two
    /// dispatchers keep separate listener tables.
    /// </summary>
    public EventDispatcher gameDataEvent;
    public EventDispatcher adEvent;
    public EventManager eventManager;
    public NetWorkManager netWorkManager;
    public AnimationManager animationManager;
    public AudioManger audioManger;
    public UploadEventManager uploadEventManager;
    public Unity2AndroidManager unity2AndroidManager;
    public InterstialTimerMgr interstialTimerMgr;
    public NativeAdTimerManager nativeAdTimerManager;
    public ToponAdv toponAdv;
    public AdvManager advManager;
    public PowerTimer powerTimer;

    private void Awake()
    {
        // Keeps the managers and their references alive across scene changes.
        DontDestroyOnLoad(gameObject);
        iOManager = new IOManager();
        jsonManager = new JsonManager();
        settingsManager = new SettingsManager();
        signManager = new SignManager();
        guideManager = new GuideManager();
        dailyTaskManager = new DailyTaskManager();
        poolManager = new PoolManager();
        componentsScriptsPoolManager = new ComponentsScriptsPoolManager();
        gameDataEvent = new EventDispatcher();
        adEvent = new EventDispatcher();
        netWorkManager = new NetWorkManager();
        // Reading Instance may add a new component, and Unity runs that component's Awake right
        // away, so each manager starts during this line.
        resManager = ResManager.Instance;
        // This returns the same object as EventManager.Instance.
        eventManager = MonoSingleton<EventManager>.Instance;
        windowManager = WindowManager.Instance;
        animationManager = AnimationManager.Instance;
        audioManger = AudioManger.Instance;
        uploadEventManager = UploadEventManager.Instance;
        unity2AndroidManager = Unity2AndroidManager.Instance;
        interstialTimerMgr = InterstialTimerMgr.Instance;
        nativeAdTimerManager = NativeAdTimerManager.Instance;
        toponAdv = ToponAdv.Instance;
        // AdvManager asks for the ad switch in its Awake, so the json and network managers above
        // must be ready first.
        advManager = AdvManager.Instance;
        // The splash window loads the save, and PowerTimer's Start reads it, so the timer comes
        // after.
        windowManager.OpenWindow(WindowType.SplashWindow);
        powerTimer = PowerTimer.Instance;
    }
}

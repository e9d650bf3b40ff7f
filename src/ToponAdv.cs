/*
 * Wraps an ad SDK behind the BaseAdv interface for banner, interstitial, rewarded video and native
 * ads. Init must run first: it loads the SDK's tool plugins, initialises the SDK, then starts
 * loading every format. The public PascalCase methods forward to lower-case workers, and most of
 * those workers return early when AdvManager.isOpenAdv is false; showing interstitial and native
 * ads is also gated by timers. For each format, one static listener is registered with the SDK on
 * the first load and reused by every later load. Success events from SDK callbacks reach the
 * game's adEvent queued through eventManager.AddEvent, while failures found at show time are
 * dispatched directly.
 */
using System.Collections.Generic;
using UnityEngine;
using AnyThinkAds.Api;
using AnyThinkAds.Demo;
using AnyThinkAds.ThirdParty.MiniJSON;

public class ToponAdv : MonoSingleton<ToponAdv>, BaseAdv
{
    /// <summary>
    /// Passed to ATSDKAPI.initSDK as appId then appKey, so the SDK is initialised with whatever
    /// these hold when initSDK runs.
    /// </summary>
    string appKey = "YOUR_APP_KEY", appId = "YOUR_APP_ID";
    /// <summary>
    /// Shared by every banner load, show, hide and clean call, so all of them act on the same
    /// banner.
    /// </summary>
    string bannerId = "YOUR_BANNER_PLACEMENT_ID";//横幅
    /// <summary>
    /// Placement id used to load, check and show the interstitial.
    /// </summary>
    string interstitialId = "YOUR_INTERSTITIAL_PLACEMENT_ID";//插屏
    string showingScenario = "YOUR_SHOWING_SCENARIO_ID";
    /// <summary>
    /// Placement id for rewarded video; loadVideo also attaches custom data to this id before each
    /// load.
    /// </summary>
    string rewardVideoId = "YOUR_REWARDED_VIDEO_PLACEMENT_ID";//视频
    string showingVideoScenario = "YOUR_VIDEO_SHOWING_SCENARIO_ID";
    /// <summary>
    /// Native placement id shared by load, readiness check, render and view cleanup.
    /// </summary>
    string mPlacementId_native_all = "YOUR_NATIVE_PLACEMENT_ID";//原生广告
    /// <summary>
    /// This is read once in Start. Later screen size changes are not seen through this field.
    /// </summary>
    int Height;
    /// <summary>
    /// These wrappers add no checks of their own; all gating on isOpenAdv, timers and readiness
    /// lives in the lower-case workers.
    /// </summary>
    public void LoadBanner()
    {
        loadBannerAd();
    }
    public void ShowBanner()
    {
        showBannerAd();
    }
    public void LoadInters()
    {
        loadInterstitialAd();
    }
    public void LoadVideo()
    {
        loadVideo();
    }
    public void HideBanner()
    {
        hideBannerAd();
    }
    public void ShowInters()
    {
        showInterstitialAd();
    }
    public void ShowVideo()
    {
        showVideo();
    }
    public void LoadNative()
    {
        loadNative();
    }
    public void CleanNativeView()
    {
        cleanNativeView();
    }
    public void ShowNative()
    {
        showNative();
    }
    /// <summary>
    /// Order matters here: tool plugins load before SDK init, and the four loads are issued as soon
    /// as initSDK returns. A load skipped because isOpenAdv was false is not retried by Init.
    /// </summary>
    public void Init()
    {
        ATManager.loadToolsPlugins();
        initSDK();
        loadBannerAd();//加载横幅广告
        loadInterstitialAd();//加载插屏广告
        loadVideo();//加载视频广告
        loadNative();//加载原生广告
    }

    public void initSDK()
    {
        // These log lines are for diagnosis only; none of the values feeds the SDK.
        Print.Log("Developer Version of the runtime: " + Application.unityVersion);
        Print.Log("Developer init sdk");
        Print.Log(" Developer Screen size : {" + Screen.width + ", " + Screen.height + "}");
        // 非必选,设置渠道信息1
        ATSDKAPI.setChannel("unity3d_test_channel");
        // 非必选,设置渠道信息2
        ATSDKAPI.setSubChannel("unity3d_test_Subchannel");
        // 非必选,设置自定义信息
        Dictionary<string, string> customMap = new Dictionary<string, string>();
        customMap.Add("unity3d_data", "test_data");
        // The custom map is handed over before initSDK is called below.
        ATSDKAPI.initCustomMap(customMap);
        // 非必选,设置自定义信息
        Dictionary<string, string> customDataForPlacementID = new Dictionary<string, string>();
        customDataForPlacementID.Add("unity3d_data_pl", "test_data_pl");
        // The rewarded placement's own custom data is set separately in loadVideo, on every load.
        ATSDKAPI.setCustomDataForPlacementID(customDataForPlacementID, "YOUR_CUSTOM_DATA_PLACEMENT_ID");
        // 非必选,打印log日志
        ATSDKAPI.setLogDebug(true);
        // 海外适配
        Print.Log("Developer DataConsent: " + ATSDKAPI.getGDPRLevel());
        Print.Log("Developer isEUTrafic: " + ATSDKAPI.isEUTraffic());
        // 必须在初始化前调用
        ATSDKAPI.getUserLocation(new GetLocationListener());
        // Init callbacks only log and nothing waits for initSuccess, so Init issues its loads
        // without knowing whether initialisation succeeded.
        ATSDKAPI.initSDK(appId, appKey, new InitListener());
    }
    /// <summary>
    /// Shows the consent dialog unconditionally, unlike GetLocationListener, which shows it only
    /// for EU users whose level is still unknown.
    /// </summary>
    public void showGDPRAuth()
    {
        Print.Log("Developer showGDPRAuth");
        ATSDKAPI.showGDPRAuth();
    }

    /// <summary>
    /// Both values are copied from Screen as ints when this component starts.
    /// </summary>
    void Start()
    {
        this.screenWidth = Screen.width;
        this.Height = Screen.height;
    }
    /// <summary>
    /// The init result is only logged; neither branch retries or tells the game.
    /// </summary>
    class InitListener : ATSDKInitListener
    {
        public void initSuccess()
        {
            Print.Log("Developer Develop callback SDK initSuccess");
        }

        public void initFail(string msg)
        {
            Print.Log("Developer callback SDK initFail:" + msg);
        }
    }

    class GetLocationListener : ATGetUserLocationListener
    {
        public void didGetUserLocation(int location)
        {
            Print.Log("Developer callback didGetUserLocation(): " + location);
            // The consent dialog appears only when the SDK places the user in the EU and no
            // consent level is recorded yet; every other location just logs.
            if (location == ATSDKAPI.kATUserLocationInEU)
            {
                if (ATSDKAPI.getGDPRLevel() == ATSDKAPI.UNKNOWN)
                {
                    ATSDKAPI.showGDPRAuth();
                }
            }
        }
    }

    int screenWidth;
    /// <summary>
    /// Static, so the banner listener is created and registered once per process and reused by
    /// every later load.
    /// </summary>
    static BannerCallback bannerCallback = null;
    /// <summary>
    /// Unlike the other loaders, this does not check AdvManager.isOpenAdv, so Init always requests
    /// a banner.
    /// </summary>
    public void loadBannerAd()
    {// 加载横幅
        if (bannerCallback == null)
        {
            bannerCallback = new BannerCallback();
            ATBannerAd.Instance.setListener(bannerCallback);
        }
        Dictionary<string, object> localExtra = new Dictionary<string, object>();
        // Banner height is 15% of screen height and width is 6.4 times that. On a 1920 px tall
        // screen, height is 288 and width is (int)1843.2 = 1843.
        ATSize atSize = new ATSize((int)(Screen.height*0.15f*6.4f), (int)(Screen.height * 0.15f), true);
        localExtra.Add(ATBannerAdLoadingExtra.kATBannerAdLoadingExtraBannerAdSizeStruct, atSize);
        // Adaptive width reuses the computed width, so both extras describe the same banner.
        localExtra.Add(ATBannerAdLoadingExtra.kATBannerAdLoadingExtraAdaptiveWidth, atSize.width);
        localExtra.Add(ATBannerAdLoadingExtra.kATBannerAdLoadingExtraAdaptiveOrientation, ATBannerAdLoadingExtra.kATBannerAdLoadingExtraAdaptiveOrientationPortrait);
        ATBannerAd.Instance.loadBannerAd(bannerId, localExtra);
    }
    public void showBannerAd()
    {// 展示横幅
        // Showing, hiding and reshowing are skipped while ads are off; removeBannerAd has no such
        // check.
        if (!MonoSingleton<AdvManager>.Instance. isOpenAdv)
        {
            return;
        }
        // Anchored to the bottom; reshowBannerAd below leaves out the position argument.
        ATBannerAd.Instance.showBannerAd(bannerId, ATBannerAdLoadingExtra.kATBannerAdShowingPisitionBottom);
    }
    /// <summary>
    /// Cleans the banner by placement id without checking isOpenAdv; none of the PascalCase
    /// wrappers calls it.
    /// </summary>
    public void removeBannerAd()
    {
        ATBannerAd.Instance.cleanBannerAd(bannerId);
    }
    public void hideBannerAd()
    {
        if (!MonoSingleton<AdvManager>.Instance.isOpenAdv)
        {
            return;
        }
        ATBannerAd.Instance.hideBannerAd(bannerId);
    }

    public void reshowBannerAd()
    {
        if (!MonoSingleton<AdvManager>.Instance.isOpenAdv)
        {
            return;
        }
        ATBannerAd.Instance.showBannerAd(bannerId);
    }

    /// <summary>
    /// Every banner callback only logs, so banner events never reach the game's adEvent and failed
    /// loads are not retried here.
    /// </summary>
    class BannerCallback : ATBannerAdListener
    {
        public void onAdAutoRefresh(string placementId, ATCallbackInfo callbackInfo)
        {
            Print.Log("Developer callback onAdAutoRefresh :" + placementId + "->" + Json.Serialize(callbackInfo.toDictionary()));
        }

        public void onAdAutoRefreshFail(string placementId, string code, string message)
        {
            Print.Log("Developer callback onAdAutoRefreshFail : " + placementId + "--code:" + code + "--msg:" + message);
        }

        public void onAdClick(string placementId, ATCallbackInfo callbackInfo)
        {
            Print.Log("Developer callback onAdClick :" + placementId + "->" + Json.Serialize(callbackInfo.toDictionary()));
        }

        public void onAdClose(string placementId)
        {
            Print.Log("Developer callback onAdClose :" + placementId);
        }

        public void onAdCloseButtonTapped(string placementId, ATCallbackInfo callbackInfo)
        {
            Print.Log("Developer callback onAdCloseButtonTapped :" + placementId + "->" + Json.Serialize(callbackInfo.toDictionary()));
        }

        public void onAdImpress(string placementId, ATCallbackInfo callbackInfo)
        {
            Print.Log("Developer callback onAdImpress :" + placementId + "->" + Json.Serialize(callbackInfo.toDictionary()));
        }

        public void onAdLoad(string placementId)
        {
            Print.Log("Developer callback onAdLoad :" + placementId);
        }

        public void onAdLoadFail(string placementId, string code, string message)
        {
            Print.Log("Developer callback onAdLoadFail : : " + placementId + "--code:" + code + "--msg:" + message);
        }
    }

    /// <summary>
    /// Static interstitial listener, registered on the first load that gets past the isOpenAdv
    /// check.
    /// </summary>
    static InterstitalCallback callback = null;
    public void loadInterstitialAd()
    {// 加载插屏
        if (!MonoSingleton<AdvManager>.Instance.isOpenAdv)
        {
            return;
        }
        if (callback == null)
        {
            callback = new InterstitalCallback();
            ATInterstitialAd.Instance.setListener(callback);
        }
        Dictionary<string, string> localExtra = new Dictionary<string, string>();
        localExtra.Add("UseRewardedVideoAsInterstitial", "0");
        ATInterstitialAd.Instance.loadInterstitialAd(interstitialId, localExtra);
    }

    /// <summary>
    /// Diagnostics only: it logs readiness and SDK status but returns nothing, so callers cannot
    /// branch on it.
    /// </summary>
    public void isReady()
    {
        bool isReady = ATInterstitialAd.Instance.hasInterstitialAdReady(interstitialId);
        Print.Log("Developer isReady interstitial...." + isReady);
        string status = ATInterstitialAd.Instance.checkAdStatus(interstitialId);
        Print.Log("Developer checkAdStatus interstitial...." + status);
    }

    public void showInterstitialAd()
    {// 展示插屏
        if (!MonoSingleton<AdvManager>.Instance.isOpenAdv)
        {
            return;
        }
        // When ads are off or the interstitial timer has not run out, this returns silently. Only
        // a not-ready ad reports InterstitialFail to the game.
        if(!MonoSingleton<InterstialTimerMgr>.Instance.timeToShowInterstitialAd)
        {
            return;
        }
        // Neither branch starts a new interstitial load, unlike showVideo and showNative, which
        // load when no ad is ready.
        if (ATInterstitialAd.Instance.hasInterstitialAdReady(interstitialId))
        {
            Print.Log("--------showInterstitialAd  成功");
            ATInterstitialAd.Instance.showInterstitialAd(interstitialId);
        }
        else
        {
            Print.Log("--------showInterstitialAd  失败");
            // Dispatched at once on the caller's path, whereas InterstitialSuccess is queued
            // through eventManager.
            MonoSingleton<ModuleManager>.Instance.adEvent.Dispatch(AdEventId.InterstitialFail);
        }

    }

    /// <summary>
    /// Only the close callback reports to the game. A failed show or a failed video play only logs
    /// and raises neither InterstitialSuccess nor InterstitialFail.
    /// </summary>
    class InterstitalCallback : ATInterstitialAdListener
    {
        public void onInterstitialAdClick(string placementId, ATCallbackInfo callbackInfo)
        {
            Print.Log("Developer callback onInterstitialAdClick :" + placementId + "->" + Json.Serialize(callbackInfo.toDictionary()));
        }

        public void onInterstitialAdClose(string placementId, ATCallbackInfo callbackInfo)
        {
            // The success event is queued on eventManager instead of being dispatched inside the
            // SDK callback; this listener does not load the next interstitial.
            MonoSingleton<ModuleManager>.Instance.eventManager.AddEvent(delegate ()
            {
                MonoSingleton<ModuleManager>.Instance.adEvent.Dispatch(AdEventId.InterstitialSuccess);
            });
            Print.Log("关闭插屏广告");
            
            Print.Log("Developer callback onInterstitialAdClose :" + placementId + "->" + Json.Serialize(callbackInfo.toDictionary()));
        }

        public void onInterstitialAdEndPlayingVideo(string placementId, ATCallbackInfo callbackInfo)
        {
            Print.Log("Developer callback onInterstitialAdEndPlayingVideo :" + placementId + "->" + Json.Serialize(callbackInfo.toDictionary()));
        }

        public void onInterstitialAdFailedToPlayVideo(string placementId, string code, string message)
        {
            Print.Log("Developer callback onInterstitialAdFailedToPlayVideo :" + placementId + "--code:" + code + "--msg:" + message);
        }

        public void onInterstitialAdLoad(string placementId)
        {
            Print.Log("Developer callback onInterstitialAdLoad :" + placementId);
        }

        public void onInterstitialAdLoadFail(string placementId, string code, string message)
        {
            Print.Log("Developer callback onInterstitialAdLoadFail :" + placementId + "--code:" + code + "--msg:" + message);
        }

        public void onInterstitialAdShow(string placementId, ATCallbackInfo callbackInfo)
        {
            Print.Log("Developer callback onInterstitialAdShow :" + placementId + "->" + Json.Serialize(callbackInfo.toDictionary()));
        }

        public void onInterstitialAdStartPlayingVideo(string placementId, ATCallbackInfo callbackInfo)
        {
            Print.Log("Developer callback onInterstitialAdStartPlayingVideo :" + placementId + "->" + Json.Serialize(callbackInfo.toDictionary()));
        }
        public void onInterstitialAdFailedToShow(string placementId)
        {
            Print.Log("Developer callback onInterstitialAdFailedToShow :" + placementId);
        }
    }

    ATRewardedVideo rewardedVideo;
    static ATCallbackListener callbackListener = null;
    private void loadVideo()
    {// 加载激励视频
        if (!MonoSingleton<AdvManager>.Instance.isOpenAdv)
        {
            return;
        }
        // The log and setListener run only once, on the first load that passes the isOpenAdv
        // check.
        if (callbackListener == null)
        {
            callbackListener = new ATCallbackListener();
            Print.Log("Developer init video....placementId:" + rewardVideoId);
            ATRewardedVideo.Instance.setListener(callbackListener);
        }
        // Custom data is set on rewardVideoId before every load, not just the first.
        Dictionary<string, string> customDataForPlacementID = new Dictionary<string, string>();
        customDataForPlacementID.Add("placement_custom_key", "placement_custom");
        ATSDKAPI.setCustomDataForPlacementID(customDataForPlacementID, rewardVideoId);
        // UserId and UserExtraData go with each load request as local extras.
        Dictionary<string, string> localExtra = new Dictionary<string, string>();
        localExtra.Add("UserId", "test_user_id");
        localExtra.Add("UserExtraData", "test_user_extra_data");
        ATRewardedVideo.Instance.loadVideoAd(rewardVideoId, localExtra);
    }
    public void showVideo()
    {// 展示激励视频
        if (!MonoSingleton<AdvManager>.Instance.isOpenAdv)
        {
            return;
        }
        // Only a ready ad is shown. Otherwise the game gets RewardFail at once and a new load
        // starts, so a later attempt may find an ad ready.
        if (ATRewardedVideo.Instance.hasAdReady(rewardVideoId))
        {
            Print.Log("Developer show video....");
            Print.Log("Developer show video....成功");
            ATRewardedVideo.Instance.showAd(rewardVideoId);
        }
        else
        {
            Print.Log("Developer show video....失败");
            MonoSingleton<ModuleManager>.Instance.adEvent.Dispatch(AdEventId.RewardFail);
            // Reloads through ModuleManager's toponAdv reference instead of calling loadVideo
            // directly.
            MonoSingleton<ModuleManager>.Instance.toponAdv.LoadVideo();
        }
    }

    public void isVideoReady()
    {
        bool isReady = ATRewardedVideo.Instance.hasAdReady(rewardVideoId);
        Print.Log("Developer isReady video...." + isReady);
        string status = ATRewardedVideo.Instance.checkAdStatus(rewardVideoId);
        Print.Log("Developer checkAdStatus video...." + status);
    }

    /// <summary>
    /// Only logs; it releases nothing.
    /// </summary>
    public void cleanad()
    {
        Print.Log("Developer cleanad ....");
    }

    /// <summary>
    /// Each path that ends a play queues the next load: onReward after a reward,
    /// onRewardedVideoAdPlayFail on failure, and onRewardedVideoAdPlayClosed when no reward was
    /// given.
    /// </summary>
    class ATCallbackListener : ATRewardedVideoListener
    {
        public void onRewardedVideoAdLoaded(string placementId)
        {
            Print.Log("Developer onRewardedVideoAdLoaded------");
        }

        public void onRewardedVideoAdLoadFail(string placementId, string code, string message)
        {
            // A failed load only logs and is not retried here; the next attempt comes from
            // showVideo's not-ready branch or a later reload.
            Print.Log("Developer onRewardedVideoAdLoadFail------:code" + code + "--message:" + message);
        }

        public void onRewardedVideoAdPlayStart(string placementId, ATCallbackInfo callbackInfo)
        {
            Print.Log("Developer onRewardedVideoAdPlayStart------->" + Json.Serialize(callbackInfo.toDictionary()));
        }

        public void onRewardedVideoAdPlayEnd(string placementId, ATCallbackInfo callbackInfo)
        {
            Print.Log("Developer onRewardedVideoAdPlayEnd------->" + Json.Serialize(callbackInfo.toDictionary()));
        }
        public void onRewardedVideoAdPlayFail(string placementId, string code, string message)
        {
            Print.Log("Developer onRewardedVideoAdPlayFail------code:" + code + "---message:" + message);
            // No reward follows a failed play, so the next video is loaded here.
            MonoSingleton<ModuleManager>.Instance.eventManager.AddEvent(delegate ()
            {
                MonoSingleton<ModuleManager>.Instance.toponAdv.LoadVideo();
            });
        }
        /// <summary>
        /// Closing reports nothing to the game, even when isReward is true. The game hears about
        /// rewards only through onReward, which loads the next video; a close without a reward
        /// loads it here.
        /// </summary>
        public void onRewardedVideoAdPlayClosed(string placementId, bool isReward, ATCallbackInfo callbackInfo)
        {
            Print.Log("奖励视频关闭");
            if (!isReward)
            {
                MonoSingleton<ModuleManager>.Instance.eventManager.AddEvent(delegate ()
                {
                    MonoSingleton<ModuleManager>.Instance.toponAdv.LoadVideo();
                });
            }

            Print.Log("Developer onRewardedVideoAdPlayClosed------isReward:" + isReward + "->" + Json.Serialize(callbackInfo.toDictionary()));
        }

        public void onRewardedVideoAdPlayClicked(string placementId, ATCallbackInfo callbackInfo)
        {
            Print.Log("Developer onRewardVideoAdPlayClicked------->" + Json.Serialize(callbackInfo.toDictionary()));
        }

        public void onReward(string placementId, ATCallbackInfo callbackInfo)
        {
            // Both steps run inside one queued action, with RewardSuccess dispatched before the
            // next load starts.
            MonoSingleton<ModuleManager>.Instance.eventManager.AddEvent(delegate ()
            {
                MonoSingleton<ModuleManager>.Instance.adEvent.Dispatch(AdEventId.RewardSuccess);
                MonoSingleton<ModuleManager>.Instance.toponAdv.LoadVideo();
            });
            Print.Log("Developer onReward------->" + Json.Serialize(callbackInfo.toDictionary()));
        }
    }
    /// <summary>
    /// Static native listener, created and registered on the first load that passes the isOpenAdv
    /// check.
    /// </summary>
    static ATNativeCallbackListener nativeCallbackListener = null;
    public void loadNative()
    {
        if (!MonoSingleton<AdvManager>.Instance.isOpenAdv)
        {
            return;
        }

        Debug.Log("Developer load native, placementId = " + mPlacementId_native_all);
        if (nativeCallbackListener == null)
        {
            nativeCallbackListener = new ATNativeCallbackListener();
            ATNativeAd.Instance.setListener(nativeCallbackListener);
        }
        Dictionary<string, object> localExtra = new Dictionary<string, object>();
        // Requests a native ad whose size is Screen.height by two thirds of it, for example 1920
        // by 1280 on a 1920 px tall screen.
        ATSize atSize = new ATSize(Screen.height, (int)(Screen.height*2.0f/ 3.0f));
        localExtra.Add(ATNativeAdLoadingExtra.kATNativeAdLoadingExtraNativeAdSizeStruct, atSize);
        ATNativeAd.Instance.loadNativeAd(mPlacementId_native_all, localExtra);
    }

    public void cleanNativeView()
    {
        if (!MonoSingleton<AdvManager>.Instance.isOpenAdv)
        {
            return;
        }
        Debug.Log("Developer cleanView native....");
        // Targets the view that showNative stored in ATManager.anyThinkNativeAdView, so it acts on
        // the most recently rendered native view.
        ATNativeAd.Instance.cleanAdView(mPlacementId_native_all, ATManager.anyThinkNativeAdView);
    }

    /// <summary>
    /// Diagnostics only: it logs readiness and returns nothing.
    /// </summary>
    public void nativeIsReady()
    {
        if (!MonoSingleton<AdvManager>.Instance.isOpenAdv)
        {
            return;
        }
        bool isReady = ATNativeAd.Instance.hasAdReady(mPlacementId_native_all);
        Print.Log("Developer isAdReady native....:" + isReady);
    }

    /// <summary>
    /// Three gates are checked in order: ads on, native timer elapsed, ad ready. A not-ready ad
    /// triggers a load and returns without opening the window or resetting the timer, so the next
    /// call may show it.
    /// </summary>
    public void showNative()
    {// 展示原生插屏
        if (!MonoSingleton<AdvManager>.Instance.isOpenAdv)
        {
            return;
        }
        if(!MonoSingleton<ModuleManager>.Instance.nativeAdTimerManager.timeToShowNative)
        {
            return;
        }
        if (!ATNativeAd.Instance.hasAdReady(mPlacementId_native_all))
        {
            loadNative();
            return;
        }
        // The timer is reset and NativeWindow opened before the view is built and rendered;
        // onAdCloseButtonClicked later closes this window.
        MonoSingleton<ModuleManager>.Instance.nativeAdTimerManager.ResetTimer();
        MonoSingleton<ModuleManager>.Instance.windowManager.OpenWindow(WindowType.NativeWindow);
        Debug.Log("Developer show native....");
        ATNativeConfig atNativeConfig = new ATNativeConfig();
        string backgroundColor = "#00ffffff";
        string textColor = "#000000";
        // The same four locals are reassigned for each element below. For the parent box,
        // loadHeight holds Screen.height and showWidth two thirds of it, and the margins centre
        // those spans on screen. On 1080 by 1920, marginLeft = 540 - 960 = -420 and marginTop =
        // 960 - 640 = 320.
        int loadHeight = Screen.height;
        int showWidth = (int)(Screen.height * 2.0f / 3.0f);
        int marginLeft = Screen.width/ 2 - loadHeight/2;
        int marginTop = Screen.height/ 2 - showWidth / 2;
        int gravity = 17;
        atNativeConfig.parentProperty = new ATNativeItemProperty(marginLeft, marginTop, loadHeight, showWidth, backgroundColor, textColor, gravity);

        // adlogo
        marginLeft = 0;
        // From here on, child boxes use fixed pixel values that do not scale with the screen; only
        // the parent box and the main image use Screen values.
        marginTop = 0;
        loadHeight = 90;
        showWidth = 60;
        gravity = 17;
        atNativeConfig.adLogoProperty = new ATNativeItemProperty(marginLeft, marginTop, loadHeight, showWidth, backgroundColor, textColor, gravity);

        // app icon
        marginLeft = 0;
        marginTop = 100;
        loadHeight = 180;
        showWidth = 150;
        gravity = 17;
        atNativeConfig.appIconProperty = new ATNativeItemProperty(marginLeft, marginTop, loadHeight, showWidth, backgroundColor, textColor, gravity);

        //CTA button
        marginLeft = 0;
        marginTop = 450;
        loadHeight = 900;
        showWidth = 150;
        gravity = 17;
        // The CTA button passes its own background and text colours instead of the shared
        // backgroundColor and textColor.
        atNativeConfig.ctaButtonProperty = new ATNativeItemProperty(marginLeft, marginTop, loadHeight, showWidth, "#ff21bcab", "#ffffff", gravity);

        // desc
        marginLeft = 180;
        marginTop = 300;
        loadHeight = 700;
        showWidth = 140;
        gravity = 10;
        // The description uses a left margin of 180, grey text, and gravity 10 rather than the 17
        // used above.
        atNativeConfig.descProperty = new ATNativeItemProperty(marginLeft, marginTop, loadHeight, showWidth, backgroundColor, "#777777", gravity);

        // main image
        marginLeft = 0;
        marginTop = 0;
        // The main image box starts at the parent's origin and spans the current Screen.width.
        loadHeight = Screen.width;
        // This uses the height captured in Start, not the current Screen.height.
        showWidth = Height;
        gravity = 12;
        atNativeConfig.mainImageProperty = new ATNativeItemProperty(marginLeft, marginTop, loadHeight, showWidth, backgroundColor, textColor, gravity);

        // title
        marginLeft = 0;
        marginTop = 300;
        loadHeight = 180;
        showWidth = 150;
        gravity = 12;
        atNativeConfig.titleProperty = new ATNativeItemProperty(marginLeft, marginTop, loadHeight, showWidth, backgroundColor, textColor, gravity);

        //show native
        ATNativeAdView atNativeAdView = new ATNativeAdView(atNativeConfig);
        // Stored before rendering so that cleanNativeView, reached from onAdCloseButtonClicked,
        // cleans this same view.
        ATManager.anyThinkNativeAdView = atNativeAdView;
        Print.Log("Developer renderAdToScene--->");
        ATNativeAd.Instance.renderAdToScene(mPlacementId_native_all, atNativeAdView);
    }
    /// <summary>
    /// Load results only log. An impression asks advManager to load the next native ad, and the
    /// close button tears down the view and the window that showNative opened.
    /// </summary>
    class ATNativeCallbackListener : ATNativeAdListener
    {
        public void onAdLoaded(string placementId)
        {
            Print.Log("Developer onAdLoaded------:" + placementId);
        }

        public void onAdLoadFail(string placementId, string code, string message)
        {
            Print.Log("Developer onAdLoadFail------:" + placementId + "--code:" + code + "--msg:" + message);
        }

        public void onAdImpressed(string placementId, ATCallbackInfo callbackInfo)
        {
            Print.Log("Developer onAdImpressed------:" + placementId + "->" + Json.Serialize(callbackInfo.toDictionary()));
            // Requests the next native ad as soon as this one is seen, so a later showNative can
            // find one ready.
            MonoSingleton<ModuleManager>.Instance.advManager.LoadNative();
        }

        public void onAdClicked(string placementId, ATCallbackInfo callbackInfo)
        {
            Print.Log("Developer onAdClicked------:" + placementId + "->" + Json.Serialize(callbackInfo.toDictionary()));
        }

        public void onAdVideoStart(string placementId)
        {
            Print.Log("Developer onAdVideoStart------:" + placementId);
        }

        public void onAdVideoEnd(string placementId)
        {
            Print.Log("Developer onAdVideoEnd------:" + placementId);
        }

        public void onAdVideoProgress(string placementId, int progress)
        {
            Print.Log("Developer onAdVideoProgress------:" + placementId);
        }

        public void onAdCloseButtonClicked(string placementId, ATCallbackInfo callbackInfo)
        {
            Print.Log("Developer onAdCloseButtonClicked------:" + placementId + "->" + Json.Serialize(callbackInfo.toDictionary()));
            // The view is cleaned through advManager before NativeWindow is closed.
            MonoSingleton<ModuleManager>.Instance.advManager.CleanNativeView();
            MonoSingleton<ModuleManager>.Instance.windowManager.CloseWindow(WindowType.NativeWindow);
        }
    }
}

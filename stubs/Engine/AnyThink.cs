// Stand-in for the TopOn/AnyThink ad SDK (AnyThinkAds.*). No ad network is contacted: loads succeed
// on the next frame unless the setting AD_NO_FILL=1 is given; a shown rewarded video calls the
// reward and close callbacks; a banner or native ad appears on the screen as an object, the native
// one with a close button. Every call prints an [ad] line.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace AnyThinkAds.Api
{
    public interface ATSDKInitListener
    {
        void initSuccess();
    }

    public interface ATGetUserLocationListener
    {
        void didGetUserLocation(int location);
    }

    public interface ATBannerAdListener
    {
        void onAdImpress(string placementId, ATCallbackInfo callbackInfo);
        void onAdLoad(string placementId);
        void onAdLoadFail(string placementId, string code, string message);
    }

    public interface ATInterstitialAdListener
    {
        void onInterstitialAdClose(string placementId, ATCallbackInfo callbackInfo);
        void onInterstitialAdLoad(string placementId);
        void onInterstitialAdLoadFail(string placementId, string code, string message);
        void onInterstitialAdShow(string placementId, ATCallbackInfo callbackInfo);
    }

    public interface ATRewardedVideoListener
    {
        void onRewardedVideoAdLoaded(string placementId);
        void onRewardedVideoAdLoadFail(string placementId, string code, string message);
        void onRewardedVideoAdPlayStart(string placementId, ATCallbackInfo callbackInfo);
        void onRewardedVideoAdPlayEnd(string placementId, ATCallbackInfo callbackInfo);
        void onRewardedVideoAdPlayClosed(string placementId, bool isReward, ATCallbackInfo callbackInfo);
        void onReward(string placementId, ATCallbackInfo callbackInfo);
    }

    public interface ATNativeAdListener
    {
        void onAdLoaded(string placementId);
        void onAdLoadFail(string placementId, string code, string message);
        void onAdImpressed(string placementId, ATCallbackInfo callbackInfo);
        void onAdCloseButtonClicked(string placementId, ATCallbackInfo callbackInfo);
    }

    public class ATCallbackInfo
    {
        string placementId;
        public ATCallbackInfo(string placementId) { this.placementId = placementId; }
        public Dictionary<string, object> toDictionary()
        {
            return new Dictionary<string, object> { { "adunit_id", placementId }, { "network_firm_id", 0 } };
        }
    }

    public struct ATSize
    {
        public int width, height;
        public bool usesPixel;
        public ATSize(int width, int height, bool usesPixel)
        {
            this.width = width;
            this.height = height;
            this.usesPixel = usesPixel;
        }
        public ATSize(int width, int height) : this(width, height, false) { }
    }

    public class ATBannerAdLoadingExtra
    {
        public static readonly string kATBannerAdLoadingExtraBannerAdSizeStruct = "banner_ad_size_struct";
        public static readonly string kATBannerAdLoadingExtraAdaptiveWidth = "adaptive_width";
        public static readonly string kATBannerAdLoadingExtraAdaptiveOrientation = "adaptive_orientation";
        public static readonly int kATBannerAdLoadingExtraAdaptiveOrientationPortrait = 1;
        public static readonly string kATBannerAdShowingPisitionBottom = "bottom";
    }

    public class ATNativeAdLoadingExtra
    {
        public static readonly string kATNativeAdLoadingExtraNativeAdSizeStruct = "native_ad_size_struct";
    }

    public class ATNativeItemProperty
    {
        public int x, y, width, height, textSize;
        public string backgroundColor, textColor;
        public ATNativeItemProperty(int x, int y, int width, int height, string backgroundColor, string textColor, int textSize)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
            this.backgroundColor = backgroundColor;
            this.textColor = textColor;
            this.textSize = textSize;
        }
    }

    public class ATNativeConfig
    {
        public ATNativeItemProperty parentProperty, adLogoProperty, appIconProperty, ctaButtonProperty, descProperty, mainImageProperty, titleProperty;
    }

    public class ATNativeAdView
    {
        public ATNativeConfig config;
        internal GameObject view;
        public ATNativeAdView(ATNativeConfig config) { this.config = config; }
    }

    /// <summary>Shared by the ad formats: the next-frame queue, the fill setting and the log line.</summary>
    internal static class AdNetwork
    {
        static List<Action> next = new List<Action>();
        static bool hooked;

        public static bool NoFill { get { return Environment.GetEnvironmentVariable("AD_NO_FILL") == "1"; } }

        public static void Log(string call) { Console.WriteLine("[ad] " + call); }

        /// <summary>A load: the next frame the placement is ready and loaded() runs, or with no fill failed() runs.</summary>
        public static void Load(string call, string placementId, HashSet<string> ready, Action loaded, Action failed)
        {
            Log(call + " " + placementId);
            Later(() =>
            {
                if (NoFill)
                {
                    failed();
                    return;
                }
                ready.Add(placementId);
                loaded();
            });
        }

        public static string Status(HashSet<string> ready, string placementId)
        {
            return "{\"isReady\":" + (ready.Contains(placementId) ? "true" : "false") + "}";
        }

        public static void Later(Action action)
        {
            if (!hooked)
            {
                hooked = true;
                EngineLoop.onFrame += () =>
                {
                    Action[] due = next.ToArray();
                    next.Clear();
                    foreach (Action a in due)
                    {
                        try
                        {
                            a();
                        }
                        catch (Exception e)
                        {
                            EngineLoop.LogException(e);
                        }
                    }
                };
            }
            next.Add(action);
        }

        /// <summary>An ad on the screen: a root object the screen dump shows, with an optional close button.</summary>
        public static GameObject View(string name, Action onClose)
        {
            var go = new GameObject(name);
            go.transform.position = new Vector3(Screen.width / 2f, name == "BannerAd" ? 100 : Screen.height / 2f, 0);
            var label = new GameObject("AdText");
            label.transform.SetParent(go.transform, false);
            label.AddComponent<Text>().text = "广告";
            if (onClose != null)
            {
                var close = new GameObject("AdCloseBtn");
                close.transform.SetParent(go.transform, false);
                close.AddComponent<Button>().onClick.AddListener(() => onClose());
            }
            return go;
        }
    }

    public class ATSDKAPI
    {
        public static readonly int kATUserLocationInEU = 1;
        public static readonly int kATUserLocationOutOfEU = 2;
        public static readonly int PERSONALIZED = 0;
        public static readonly int UNKNOWN = 2;

        public static void setChannel(string channel) { AdNetwork.Log("setChannel " + channel); }
        public static void setSubChannel(string subChannel) { AdNetwork.Log("setSubChannel " + subChannel); }
        /// <summary>
        /// Empty here, so the entries go nowhere; the real SDK records the custom map it is given.
        /// </summary>
        public static void initCustomMap(Dictionary<string, string> customMap) { }
        public static void setCustomDataForPlacementID(Dictionary<string, string> customData, string placementID) { }
        /// <summary>
        /// The flag is ignored here; in the real SDK it turns the SDK's own debug logging on or
        /// off.
        /// </summary>
        public static void setLogDebug(bool isDebug) { }
        public static int getGDPRLevel() { return PERSONALIZED; }
        /// <summary>
        /// This always returns false here, and getUserLocation below always reports out of EU. The
        /// real SDK answers both from the user's detected region, so EU consent paths never run
        /// with this stub.
        /// </summary>
        public static bool isEUTraffic() { return false; }
        public static void showGDPRAuth() { AdNetwork.Log("showGDPRAuth"); }
        public static void getUserLocation(ATGetUserLocationListener listener)
        {
            AdNetwork.Later(() => listener.didGetUserLocation(kATUserLocationOutOfEU));
        }
        public static void initSDK(string appId, string appKey, ATSDKInitListener listener)
        {
            AdNetwork.Log("initSDK " + appId);
            AdNetwork.Later(() => listener.initSuccess());
        }
    }

    public class ATBannerAd
    {
        public static ATBannerAd Instance { get; } = new ATBannerAd();
        ATBannerAdListener listener;
        HashSet<string> loaded = new HashSet<string>();
        Dictionary<string, GameObject> shown = new Dictionary<string, GameObject>();

        public void setListener(ATBannerAdListener listener) { this.listener = listener; }
        /// <summary>
        /// The pairs, including any banner size extra, are ignored here; the real SDK uses them to
        /// size the banner it loads.
        /// </summary>
        public void loadBannerAd(string placementId, Dictionary<string, object> pairs)
        {
            AdNetwork.Load("loadBannerAd", placementId, loaded, () => listener?.onAdLoad(placementId),
                () => listener?.onAdLoadFail(placementId, "4001", "no fill"));
        }
        public void showBannerAd(string placementId) { showBannerAd(placementId, ATBannerAdLoadingExtra.kATBannerAdShowingPisitionBottom); }
        public void showBannerAd(string placementId, string position)
        {
            AdNetwork.Log("showBannerAd " + placementId + " " + position);
            // A banner that is not loaded yet shows once it is.
            AdNetwork.Later(() =>
            {
                if (!loaded.Contains(placementId)) return;
                if (!shown.ContainsKey(placementId) || shown[placementId] == null)
                    shown[placementId] = AdNetwork.View("BannerAd", null);
                shown[placementId].SetActive(true);
                listener?.onAdImpress(placementId, new ATCallbackInfo(placementId));
            });
        }
        public void hideBannerAd(string placementId)
        {
            AdNetwork.Log("hideBannerAd " + placementId);
            if (shown.TryGetValue(placementId, out GameObject go) && go != null) go.SetActive(false);
        }
        public void cleanBannerAd(string placementId)
        {
            AdNetwork.Log("cleanBannerAd " + placementId);
            if (shown.TryGetValue(placementId, out GameObject go) && go != null) UnityEngine.Object.Destroy(go);
            shown.Remove(placementId);
        }
    }

    public class ATInterstitialAd
    {
        public static ATInterstitialAd Instance { get; } = new ATInterstitialAd();
        ATInterstitialAdListener listener;
        HashSet<string> ready = new HashSet<string>();

        public void setListener(ATInterstitialAdListener listener) { this.listener = listener; }
        public void loadInterstitialAd(string placementId, Dictionary<string, string> pairs)
        {
            AdNetwork.Load("loadInterstitialAd", placementId, ready, () => listener?.onInterstitialAdLoad(placementId),
                () => listener?.onInterstitialAdLoadFail(placementId, "4001", "no fill"));
        }
        public bool hasInterstitialAdReady(string placementId) { return ready.Contains(placementId); }
        public string checkAdStatus(string placementId) { return AdNetwork.Status(ready, placementId); }
        public void showInterstitialAd(string placementId)
        {
            if (!ready.Remove(placementId)) return;
            AdNetwork.Log("showInterstitialAd " + placementId);
            var info = new ATCallbackInfo(placementId);
            listener?.onInterstitialAdShow(placementId, info);
            AdNetwork.Later(() => listener?.onInterstitialAdClose(placementId, info));
        }
    }

    public class ATRewardedVideo
    {
        public static ATRewardedVideo Instance { get; } = new ATRewardedVideo();
        ATRewardedVideoListener listener;
        HashSet<string> ready = new HashSet<string>();

        public void setListener(ATRewardedVideoListener listener) { this.listener = listener; }
        public void loadVideoAd(string placementId, Dictionary<string, string> pairs)
        {
            AdNetwork.Load("loadVideoAd", placementId, ready, () => listener?.onRewardedVideoAdLoaded(placementId),
                () => listener?.onRewardedVideoAdLoadFail(placementId, "4001", "no fill"));
        }
        public bool hasAdReady(string placementId) { return ready.Contains(placementId); }
        public string checkAdStatus(string placementId) { return AdNetwork.Status(ready, placementId); }
        public void showAd(string placementId)
        {
            if (!ready.Remove(placementId)) return;
            AdNetwork.Log("showAd " + placementId);
            var info = new ATCallbackInfo(placementId);
            listener?.onRewardedVideoAdPlayStart(placementId, info);
            AdNetwork.Later(() =>
            {
                listener?.onRewardedVideoAdPlayEnd(placementId, info);
                listener?.onReward(placementId, info);
                listener?.onRewardedVideoAdPlayClosed(placementId, true, info);
            });
        }
    }

    public class ATNativeAd
    {
        public static ATNativeAd Instance { get; } = new ATNativeAd();
        ATNativeAdListener listener;
        HashSet<string> ready = new HashSet<string>();

        public void setListener(ATNativeAdListener listener) { this.listener = listener; }
        public void loadNativeAd(string placementId, Dictionary<string, object> pairs)
        {
            AdNetwork.Load("loadNativeAd", placementId, ready, () => listener?.onAdLoaded(placementId),
                () => listener?.onAdLoadFail(placementId, "4001", "no fill"));
        }
        public bool hasAdReady(string placementId) { return ready.Contains(placementId); }
        /// <summary>
        /// The ATNativeConfig layout is ignored here, and the view is a fixed placeholder with a
        /// label and a close button. The real SDK lays out the native ad's parts from the config.
        /// </summary>
        public void renderAdToScene(string placementId, ATNativeAdView anyThinkNativeAdView)
        {
            if (!ready.Remove(placementId)) return;
            AdNetwork.Log("renderAdToScene " + placementId);
            var info = new ATCallbackInfo(placementId);
            anyThinkNativeAdView.view = AdNetwork.View("NativeAd", () => listener?.onAdCloseButtonClicked(placementId, info));
            listener?.onAdImpressed(placementId, info);
        }
        public void cleanAdView(string placementId, ATNativeAdView anyThinkNativeAdView)
        {
            AdNetwork.Log("cleanAdView " + placementId);
            if (anyThinkNativeAdView != null && anyThinkNativeAdView.view != null) UnityEngine.Object.Destroy(anyThinkNativeAdView.view);
        }
    }
}

namespace AnyThinkAds.Demo
{
    using AnyThinkAds.Api;

    public class ATManager
    {
        public static ATNativeAdView anyThinkNativeAdView;
        public static void loadToolsPlugins() { }
    }
}

namespace AnyThinkAds.ThirdParty.MiniJSON
{
    public static class Json
    {
        public static string Serialize(object obj) { return System.Text.Json.JsonSerializer.Serialize(obj); }
    }
}

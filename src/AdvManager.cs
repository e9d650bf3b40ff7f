/*
 * Asks a remote config service at startup whether ads are enabled, and only then registers ad
 * event handlers, initialises the ad backend and switches to the splash activity. The reply
 * callback sets isOpenAdv and, when ads are on, queues Init through EventManager; Init is where
 * baseAdv gets its value. Every Load, Show, Hide and Clean wrapper forwards to baseAdv and returns
 * early while it is null, so until Init has run all ad calls do nothing. Interstitials are also
 * rationed by a counter that lets one through every third request.
 */
using System.Collections.Generic;
using System.Text;
using LitJson;
using UnityEngine;

public class AdvManager : MonoSingleton<AdvManager>
{
    /// <summary>
    /// Becomes true only when the config reply carries adSign "0" and status "0".
    /// </summary>
    public bool isOpenAdv = false;
    string configAK = "YOUR_CONFIG_APP_KEY";
    /// <summary>
    /// Assigned only in Init; the null check in each wrapper below relies on it staying null before
    /// then.
    /// </summary>
    BaseAdv baseAdv;
    #region 生命周期
    private void Awake()
    {

        // The request runs as a coroutine started in PostIsOpenAdv, so this lambda runs later when
        // the reply arrives, not during Awake.
        PostIsOpenAdv((content) =>
        {
            JsonData jd = JsonMapper.ToObject(content);
            string adSign = jd["data"]["adSign"].ToString();
            string status = jd["data"]["status"].ToString();
            // Both flags are compared as text and must each be exactly "0"; any other value leaves
            // ads off.
            if(adSign == "0" && status == "0")
            {
                isOpenAdv = true;
                // Init and the switch to the splash activity are queued rather than run inside the
                // network callback, and Init runs first within the queued action.
                MonoSingleton<EventManager>.Instance.AddEvent(() =>
                {
                    Init();
                    MonoSingleton<ModuleManager>.Instance.unity2AndroidManager.GotoSplashActivity();
                });
            }
            else
            {
                isOpenAdv = false;
            }
           

        });

    }

    public void PostIsOpenAdv(System.Action<string> action = null)
    {
        // The body is serialised as {"data":{"ak":..., "extras":{"av":"1.0.0","cl":channel id}}}.
        Dictionary<string, object> dic = new Dictionary<string, object>();

        //组合data
        Dictionary<string, object> data = new Dictionary<string, object>();
        Dictionary<string, object> extras = new Dictionary<string, object>();
        extras.Add("av", "1.0.0");
        extras.Add("cl", BuildConfig.GetChannelId());
        //ak
        data.Add("ak", configAK);
        data.Add("extras", extras);
        //加入dic
        dic.Add("data", data);
        string json = MonoSingleton<ModuleManager>.Instance.jsonManager.ObjectToJson(dic);
        byte[] jsonbyte = Encoding.Default.GetBytes(json);
        string url = "https://game-config.example/api/v1/getGameConfig";
        // action receives the response text; with the default null the reply is not handled.
        StartCoroutine(MonoSingleton<ModuleManager>.Instance.netWorkManager.PostByString(url, jsonbyte, action));

    }
    public void Init()
    {
        MonoSingleton<ModuleManager>.Instance.adEvent.RemoveEventListener(AdEventId.RewardFail);
        // A failed rewarded ad opens NoAdWindow through WindowManager.
        MonoSingleton<ModuleManager>.Instance.adEvent.AddEventListener(AdEventId.RewardFail, (value) => 
        {
            MonoSingleton<ModuleManager>.Instance.windowManager.OpenWindow(WindowType.NoAdWindow);
        });


        MonoSingleton<ModuleManager>.Instance.adEvent.RemoveEventListener(AdEventId.InterstitialSuccess);
        // A shown interstitial restarts the interstitial cooldown and preloads the next one; a
        // failed one below only reloads.
        MonoSingleton<ModuleManager>.Instance.adEvent.AddEventListener(AdEventId.InterstitialSuccess, (value) =>
        {
            MonoSingleton<ModuleManager>.Instance.interstialTimerMgr.ResetTimer();
            LoadInters();
        });

        MonoSingleton<ModuleManager>.Instance.adEvent.RemoveEventListener(AdEventId.InterstitialFail);
        MonoSingleton<ModuleManager>.Instance.adEvent.AddEventListener(AdEventId.InterstitialFail, (value) =>
        {
            LoadInters();
        });

        baseAdv = MonoSingleton<ModuleManager>.Instance.toponAdv;
        // Called after the handlers above are registered, so events the backend raises from then
        // on already have listeners.
        baseAdv.Init();
    }

    public void ShowInterstitial()
    {
        // Shared static counter: calls 1 and 2 only count, call 3 resets it to 0 and shows an
        // interstitial, giving one per three calls.
        Constants.breakThroughCount++;
        if(Constants.breakThroughCount == 3)
        {
            Constants.breakThroughCount = 0;
            ShowInters();
        }
       
    }


    public void LoadBanner()
    {
        // baseAdv is still null when the server kept ads off, so this and the other wrappers skip
        // the call.
        if (baseAdv == null)
            return;
        baseAdv.LoadBanner();
    }
    public void LoadInters()
    {
        if (baseAdv == null)
            return;
        baseAdv.LoadInters();
    }
    public void LoadVideo()
    {
        if (baseAdv == null)
            return;
        baseAdv.LoadVideo();
    }
    public void ShowBanner()
    {
        if (baseAdv == null)
            return;
        baseAdv.ShowBanner();
    }

    public void HideBanner()
    {
        if (baseAdv == null)
            return;
        baseAdv.HideBanner();
    }
    public void ShowInters()
    {
        if (baseAdv == null)
            return;
        baseAdv.ShowInters();
    }
    public void ShowVideo()
    {
        if (baseAdv == null)
            return;
        baseAdv.ShowVideo();
    }

    public void LoadNative()
    {
        if (baseAdv == null)
            return;
        baseAdv.LoadNative();
    }

    public void CleanNativeView()
    {
        if (baseAdv == null)
            return;
        baseAdv.CleanNativeView();
    }

    public void ShowNative()
    {
        if (baseAdv == null)
            return;
        baseAdv.ShowNative();
    }
    #endregion


}

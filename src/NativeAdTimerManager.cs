/*
 * Cooldown for native ads: timeToShowNative turns true 60 seconds after Awake or after each
 * ResetTimer.
 */
using UnityEngine;

public class NativeAdTimerManager : MonoSingleton<NativeAdTimerManager>
{
    public bool timeToShowNative { get; private set; }
    private float adtime;
    void Awake()
    {
        timeToShowNative = false;
        adtime = 60f;
        ResetTimer();
    }

    public void ResetTimer()
    {
        timeToShowNative = false;
        // StartTimer is looked up by name through Invoke, so it must keep this name.
        Invoke("StartTimer", adtime);
    }

    public void StartTimer()
    {
        timeToShowNative = true;
    }
}

/*
 * Raises timeToShowInterstitialAd 60 seconds after Awake, and again 60 seconds after each
 * ResetTimer, which clears it first.
 */
using UnityEngine;

public class InterstialTimerMgr : MonoSingleton<InterstialTimerMgr>
{
    public bool timeToShowInterstitialAd { get; private set; }
    private float adtime;
    void Awake()
    {
        timeToShowInterstitialAd = false;
        adtime = 60f;
        ResetTimer();
    }

    public void ResetTimer()
    {
        timeToShowInterstitialAd = false;
        // Invoke finds StartTimer by its name, so renaming that method stops the flag from being
        // set.
        Invoke("StartTimer", adtime);
    }

    public void StartTimer()
    {
        timeToShowInterstitialAd = true;
    }
}

/*
 * Vibrates the device when the shake setting is on. It also calls into an Android Java class
 * created in Awake.
 */
using UnityEngine;

public class Unity2AndroidManager : MonoSingleton<Unity2AndroidManager>
{
    AndroidJavaObject _ajc;

    public void Shake()
    {
        if (Constants.settings.isShake)
        {
            Handheld.Vibrate();
        }
    }

    private void Awake()
    {
        _ajc = new AndroidJavaObject("com.telvarel.unity.Unity2Android");
    }

    public void GotoSplashActivity()
    {
        // The bool result of the Java call is ignored.
        _ajc.Call<bool>("GotoSplashActivity", "this is unity");
    }
}

/*
 * Regenerates power at one point per 300 seconds, up to Constants.maxPower. While running, Timer
 * ticks once a second and AddPower grants a point each time leftTime reaches zero.
 * OnApplicationQuit saves the current time, and Start uses it to credit whole 300-second periods
 * that passed while the game was closed.
 */
using System;
using UnityEngine;

public class PowerTimer : MonoSingleton<PowerTimer>
{
    public bool isTiming;

    public void StartTime()
    {
        isTiming = true;
        // With a zero delay the first tick runs immediately, so leftTime starts dropping right
        // away.
        InvokeRepeating("Timer", 0f, 1f);
    }

    public void StopTime()
    {
        isTiming = false;
        // Resetting leftTime here means the next StartTime begins a full period.
        leftTime = 300;
        CancelInvoke("Timer");
    }

    public void Timer()
    {
        this.leftTime--;
        this.AddPower();
    }

    private void AddPower()
    {
        if (leftTime <= 0)
        {
            leftTime = 300;
            Constants.gameData.power++;
            MonoSingleton<ModuleManager>.Instance.iOManager.SaveGameData();
            MonoSingleton<ModuleManager>.Instance.gameDataEvent.Dispatch(EventId.gameData);
            if (Constants.gameData.power >= Constants.maxPower)
            {
                Constants.gameData.power = Constants.maxPower;
                StopTime();
            }
        }

        MonoSingleton<ModuleManager>.Instance.gameDataEvent.Dispatch(EventId.PowerTimer);
    }

    private void OnApplicationQuit()
    {
        Constants.gameData.currentDateTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        MonoSingleton<ModuleManager>.Instance.iOManager.SaveGameData();
    }

    private void Start()
    {
        // DateTime.Parse throws if the saved time string can't be parsed.
        DateTime lastDateTime = DateTime.Parse(Constants.gameData.currentDateTime);
        Print.Log("lastDateTime  " + lastDateTime);
        Print.Log("now  " + DateTime.Now);
        int elapsedSeconds = (int) (DateTime.Now - lastDateTime).TotalSeconds;
        Print.Log(elapsedSeconds);
        if (Constants.gameData.power < Constants.maxPower)
        {
            // Only whole periods count, so for example 750 seconds gives 2 points and the extra
            // 150 seconds are dropped.
            int num = elapsedSeconds / 300;
            Constants.gameData.power += num;
            if (Constants.gameData.power >= Constants.maxPower)
            {
                Constants.gameData.power = Constants.maxPower;
                MonoSingleton<ModuleManager>.Instance.iOManager.SaveGameData();
                MonoSingleton<ModuleManager>.Instance.gameDataEvent.Dispatch(EventId.gameData);
                MonoSingleton<ModuleManager>.Instance.gameDataEvent.Dispatch(EventId.PowerTimer);
            }
        }
    }

    public int leftTime = 300;
}

/*
 * Drives the home screens through scripted Play runs and checks sign-in, daily tasks, the shop,
 * settings, button sounds, lifecycle calls and the Entry menu by their printed screens, log lines
 * and save files. A new day is simulated by rewriting today's date to yesterday in a save file
 * between runs, and SetSave seeds values such as coins or power. A ConfigServer is started only
 * where a video reward has to pay.
 */
using Xunit;

namespace Game.Tests;

/// <summary>Sign-in, daily tasks, the shop, settings, button sounds, the app lifecycle and the Entry menu.</summary>
public class HomeTests
{
    /// <summary>
    /// Uses the same yyyy-MM-dd form as today's date in the saves, so a plain string replace moves
    /// a saved day back by one.
    /// </summary>
    static string Yesterday => DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd");

    /// <summary>
    /// Gives a Play that has already run Play.Home once, so each test starts from the save that run
    /// left.
    /// </summary>
    static Play Ready()
    {
        var play = new Play();
        play.Run(Play.Home);
        return play;
    }

    [Fact]
    public void SignInPaysOncADayAndCountsTheDaysUpToSeven()
    {
        using var play = Ready();
        string output = play.Run("wait 4\ntap QiandaoBtn\ntap RightBtn\nshow\ntap BackBtn\ntap RightBtn\n");
        string screen = Play.LastScreen(output);
        Assert.Contains("CoinText \"+20\"", screen);
        Assert.Contains("Item0 [sprite Sprites/sign_got]", screen);
        // A fill of 0.14 is one signed day out of seven, since 1/7 is about 0.143.
        Assert.Contains("Front [fill 0.14]", screen);
        Assert.Contains("RightBtn [button, not interactable]", screen);
        Assert.Contains("TaskCount \"1\"", screen);
        Assert.Contains("[player] RightBtn does not answer", output);
        // 220 is the starting 200 coins plus the 20 for day one.
        Assert.Contains("\"coin\":220,", play.Save("gameData"));

        File.WriteAllText(Path.Combine(play.Data, "todaySign"), play.Save("todaySign").Replace(DateTime.Now.ToString("yyyy-MM-dd"), Yesterday));
        string next = play.Run("wait 4\ntap QiandaoBtn\ntap RightBtn\nshow\n");
        Assert.Contains("PowerText \"+2\"", Play.LastScreen(next));
        Assert.Contains("\"signDays\":2,", play.Save("todaySign"));

        using var server = new ConfigServer();
        File.WriteAllText(Path.Combine(play.Data, "todaySign"), play.Save("todaySign").Replace(DateTime.Now.ToString("yyyy-MM-dd"), Yesterday));
        // Day three is claimed through AdBtn with the server running and is expected to show +60.
        string doubled = play.Run("wait 4\ntap QiandaoBtn\ntap AdBtn\nshow\n", env: server.Env);
        Assert.Contains("CoinText \"+60\"", Play.LastScreen(doubled));

        string lastDay = play.Save("todaySign").Replace(DateTime.Now.ToString("yyyy-MM-dd"), Yesterday);
        // signDays is forced to 7 on yesterday's date, so the next sign-in wraps to day one: it
        // pays +20 again and saves signDays 1.
        File.WriteAllText(Path.Combine(play.Data, "todaySign"), System.Text.RegularExpressions.Regex.Replace(lastDay, "\"signDays\":\\d+", "\"signDays\":7"));
        string wrapped = play.Run("wait 4\ntap QiandaoBtn\ntap RightBtn\nshow\n");
        Assert.Contains("CoinText \"+20\"", Play.LastScreen(wrapped));
        Assert.Contains("\"signDays\":1,", play.Save("todaySign"));
    }

    [Fact]
    public void DailyTaskChestsPayOnceAndProgressStartsAgainOnANewDay()
    {
        using var play = Ready();
        // One solved Spell level is expected to show 1/1 on its task and 1/3 on the chest bar
        // (fill 0.33). TreasureBtn#2 taps the second such chest in topmost order.
        string output = play.Run("wait 4\ntap Spell\ntap 1\ndrag spell_ming_ri 500 1210\ndrag spell_ming_yue 580 1210\ntap EnterBtn\ntap HomeBtn\ntap TaskBtn\nshow\ntap TreasureBtn#2\ntap RightBtn\nshow\n");
        string list = output.Split("== screen")[1];
        Assert.Contains("TaskCount \"1\"", list);
        Assert.Contains("ProgressText \"1/1\"", list);
        Assert.Contains("ProgressText \"1/3\"", list);
        Assert.Contains("Front [fill 0.33]", list);
        string claimed = Play.LastScreen(output);
        Assert.Contains("CointText \"220\"", claimed);
        Assert.DoesNotContain("TaskCircle", claimed);
        Assert.Contains("[button, not interactable] [sprite Sprites/treasure_open]", claimed);

        using var server = new ConfigServer();
        play.Run("wait 4\ntap QiandaoBtn\ntap RightBtn\ntap BackBtn\ntap BackBtn\ntap TaskBtn\ntap TreasureBtn\ntap AdBtn\n", env: server.Env);
        Assert.Contains("\"coin\":280,", play.Save("gameData"));

        // Moving the task date back one day must reset progress to 0/1 on the next start.
        File.WriteAllText(Path.Combine(play.Data, "dailyTask"), play.Save("dailyTask").Replace(DateTime.Now.ToString("yyyy-MM-dd"), Yesterday));
        string next = play.Run("wait 4\ntap TaskBtn\nshow\n");
        Assert.Contains("ProgressText \"0/1\"", Play.LastScreen(next));
    }

    [Fact]
    public void ShopSellsStaminaForCoinsOrAVideo()
    {
        using var play = Ready();
        play.SetSave("coin", 1000);
        // Both CoinBtn taps run in one frame and the second is refused, so only 500 of the 1000
        // coins go and power rises by 5, from 5 to 10.
        string output = play.Run("wait 4\ntap ShopBtn\nshow\ntap CoinBtn ; tap CoinBtn\nshow\n");
        Assert.Contains("CoinCount \"-500\"", output.Split("== screen")[1]);
        Assert.Contains("[player] CoinBtn does not answer", output);
        Assert.Contains("PowerText \"+5\"", Play.LastScreen(output));
        Assert.Contains("\"power\":10,\"coin\":500,", play.Save("gameData"));

        play.SetSave("coin", 100);
        // 100 coins is less than the 500 price, so the tips window opens.
        Assert.Contains("CoinNotEnoughTipsWindow", Play.LastScreen(play.Run("wait 4\ntap ShopBtn\ntap CoinBtn\nshow\n")));

        using var server = new ConfigServer();
        play.Run("wait 4\ntap ShopBtn\ntap AdvBtn\n", env: server.Env);
        // The video route adds 5 more power (10 to 15) and leaves the 100 coins.
        Assert.Contains("\"power\":15,\"coin\":100,", play.Save("gameData"));
    }

    [Fact]
    public void SettingsAreKeptAndSwitchVibrationAndSound()
    {
        using var play = Ready();
        string output = play.Run("wait 4\ntap SettingsBtn\ntap Suggestions\ntap Privacy\ntap ShakeToggle\ntap AudioToggle\ntap BackBtn\nshow\n");
        Assert.Contains("[url] mailto:feedback@mail.example?subject=", output);
        Assert.Contains("[url] http://app.example/privacy.html", output);
        Assert.DoesNotContain("SettingsWindow", Play.LastScreen(output));
        Assert.Contains("\"isShake\":false,\"isAudio\":false", play.Save("settings"));

        // This run checks that the toggles were saved: ShakeToggle shows off, and the taps inside
        // a level print no [vibrate] or [audio] line.
        string kept = play.Run("wait 4\ntap SettingsBtn\nshow\ntap SeePicture\ntap Type1\ntap 1\ntap 月\n");
        Assert.Contains("ShakeToggle [toggle off]", Play.LastScreen(kept));
        Assert.DoesNotContain("[vibrate]", kept);
        Assert.DoesNotContain("[audio]", kept);
    }

    [Fact]
    public void AudioButtonsSoundAndDelayButtonsRefuseASecondTap()
    {
        using var play = Ready();
        play.SetSave("coin", 1000);
        string output = play.Run("wait 4\ntap SettingsBtn\ntap BackBtn\ntap ShopBtn\ntap CoinBtn ; tap CoinBtn\nwait 1\ntap BackBtn\ntap BackBtn\ntap ShopBtn\ntap CoinBtn\n");
        // Eight tips sounds come from the eight taps that are answered: Settings, Back, Shop,
        // CoinBtn, Back, Back, Shop, CoinBtn. The paired second CoinBtn tap is refused, and two
        // purchases of 500 take 1000 coins to 0.
        Assert.Equal(8, output.Split("[audio] PlayOneShot Audio/tips").Length - 1);
        Assert.Contains("[player] CoinBtn does not answer", output);
        Assert.Contains("\"coin\":0,", play.Save("gameData"));
    }

    [Fact]
    public void LifecycleReachesUmengAndQuitStoresTheTimeTheRefillCountsFrom()
    {
        using var play = Ready();
        string output = play.Run("wait 4\npause\nresume\nquit\n");
        Assert.Contains("[umeng] onPause\n", output);
        Assert.Contains("[umeng] onResume\n", output);
        Assert.Contains("[umeng] onKillProcess\n", output);
        string stamp = System.Text.RegularExpressions.Regex.Match(play.Save("gameData"), "\"currentDateTime\":\"([^\"]+)\"").Groups[1].Value;
        // The quit must have stored currentDateTime within a minute of now.
        Assert.True((DateTime.Now - DateTime.Parse(stamp)).TotalMinutes < 1);
        File.WriteAllText(Path.Combine(play.Data, "gameData"), play.Save("gameData").Replace(stamp, DateTime.Parse(stamp).AddMinutes(-11).ToString("yyyy-MM-dd HH:mm:ss")));
        play.SetSave("power", 8);
        // The stamp is moved 11 minutes back with power set to 8, and the next start must show 10:
        // time spent away is turned into stamina.
        Assert.Contains("PowerText \"10\"", Play.LastScreen(play.Run("wait 4\nshow\n")));
    }

    [Fact]
    public void EntryMenuAsksForItsDemoScenes()
    {
        using var play = new Play();
        // --scene Entry starts the player on the Entry type. Its menu is drawn through GUI, and
        // the taps reach it through GUI.Click.
        string output = play.Run("show\ntap AnalyticsEntry\ntap Push\ntap Social\n", "--scene Entry");
        Assert.Contains("[gui] AnalyticsEntry\n[gui] Push\n[gui] Social\n", output);
        Assert.Contains("[scene] AnalyticsEntry\n", output);
        Assert.Contains("[scene] PushDemo\n", output);
        Assert.Contains("[scene] SocialDemo\n", output);
    }
}

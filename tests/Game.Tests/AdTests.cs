using Xunit;

namespace Game.Tests;

/// <summary>The ad switch, the banner, rewarded videos, stamina when short and the native ad.</summary>
public class AdTests
{
    [Fact]
    public void AdSwitchShowsTheHomeCoinButtonAndBannerOnlyWhenTheServiceSaysAdsOn()
    {
        using var play = new Play();
        using (var on = new ConfigServer())
        {
            string output = play.Run("wait 4\nshow\n", env: on.Env);
            Assert.Contains("CoinBtn [button", Play.LastScreen(output));
            Assert.Contains("[ad] initSDK", output);
            Assert.Contains("[ad] showBannerAd", output);
            Assert.Contains("BannerAd\n  AdText \"广告\"", Play.LastScreen(output));
        }
        using (var off = new ConfigServer(adsOn: false))
        {
            string output = play.Run("wait 4\nshow\n", env: off.Env);
            Assert.DoesNotContain("CoinBtn", Play.LastScreen(output));
            Assert.DoesNotContain("[ad]", output);
        }
        // With no server variables the ad switch gets no answer, and the test expects the same
        // result as ads off: no coin button and no [ad] line.
        string offline = play.Run("wait 4\nshow\n");
        Assert.DoesNotContain("CoinBtn", Play.LastScreen(offline));
        Assert.DoesNotContain("[ad]", offline);
    }

    [Fact]
    public void VideoForCoinsPaysWhenAVideoPlaysAndSaysNoAdOtherwise()
    {
        using var play = new Play();
        using var server = new ConfigServer();
        string output = play.Run(Play.Home + "tap HomeBtn\ntap CoinBtn\ntap AdvBtn\nshow\n", env: server.Env);
        string screen = Play.LastScreen(output);
        Assert.Contains("CoinText \"+100\"", screen);
        // 300 is the reward of 100 on top of the 200 coins the run starts with.
        Assert.Contains("CointText \"300\"", screen);
        Assert.Contains("\"coin\":300", play.Save("gameData"));

        // AD_NO_FILL is added to the server's variables so that no video is expected to play:
        // NoAdWindow opens and the coins stay at 300.
        var noFill = new Dictionary<string, string>(server.Env) { ["AD_NO_FILL"] = "1" };
        string empty = play.Run("wait 4\ntap CoinBtn\ntap AdvBtn\nshow\n", env: noFill);
        Assert.Contains("NoAdWindow", Play.LastScreen(empty));
        Assert.DoesNotContain("RewardWindow", Play.LastScreen(empty));
        Assert.Contains("\"coin\":300", play.Save("gameData"));
    }

    [Fact]
    public void StaminaWhenShortComesFromAVideoOrFromCoins()
    {
        using var play = new Play();
        using var server = new ConfigServer();
        string output = play.Run(Play.Home + "tap HomeBtn\ntap PowerBtn\ntap AdvBtn\ntap BackBtn\ntap PowerBtn\ntap CoinBtn\nshow\n", env: server.Env);
        Assert.Contains("PowerText \"+5\"", output);
        string screen = Play.LastScreen(output);
        // 15 is the 5 stamina at the start, plus 5 from the video and 5 bought with all 200 coins,
        // which leaves 0.
        Assert.Contains("PowerText \"15\"", screen);
        Assert.Contains("CointText \"0\"", screen);

        // With 0 coins, CoinBtn only opens CoinNotEnoughTipsWindow, and the saved coins and power
        // stay as they were.
        string poor = play.Run("wait 4\ntap PowerBtn\ntap CoinBtn\nshow\n", env: server.Env);
        Assert.Contains("CoinNotEnoughTipsWindow", Play.LastScreen(poor));
        Assert.Contains("\"coin\":0,", play.Save("gameData"));
        Assert.Contains("\"power\":15,", play.Save("gameData"));
    }

    [Fact]
    public void NativeAdOpensAfterItsTimerAndItsCloseButtonClosesBoth()
    {
        using var play = new Play();
        using var server = new ConfigServer();
        string output = play.Run(Play.Home + "tap HomeBtn\nwait 61\ntap PowerBtn\ntap BackBtn\nshow\ntap AdCloseBtn\nshow\n", env: server.Env);
        // wait 61 lets the native ad's timer run out first. The output is cut at the close tap so
        // the open state and the closed state are checked apart.
        string shown = Play.LastScreen(output.Substring(0, output.IndexOf("> tap AdCloseBtn")));
        Assert.Contains("NativeWindow", shown);
        Assert.Contains("NativeAd", shown);
        string closed = Play.LastScreen(output);
        Assert.DoesNotContain("NativeWindow", closed);
        Assert.DoesNotContain("NativeAd", closed);
    }
}

/*
 * Checks what a new save goes through from start to home, with each Run a new player process
 * sharing one save folder. Consent, guide and stamina changes are judged from printed screens, the
 * player's bracketed event lines and the gameData file, and each is run again to show it was
 * saved.
 */
using Xunit;

namespace Game.Tests;

/// <summary>Start, privacy consent, the home guide, stamina refill and the home analytics.</summary>
public class StartTests
{
    [Fact]
    public void PrivacyConsentIsAskedUntilAgreed()
    {
        using var play = new Play();
        Assert.Contains("[url] http://app.example/privacy.html", play.Run("wait 4\ntap PrivacyBtn\n"));
        // Refusing prints [quit] and no screen, so consent is not saved and the next start asks
        // again.
        string refused = play.Run("wait 4\ntap RefuseBtn\nshow\n");
        Assert.Contains("[quit]", refused);
        Assert.DoesNotContain("== screen", refused);
        string agreed = play.Run("wait 4\ntap AgreeBtn\nshow\n");
        Assert.DoesNotContain("PrivacyWindow", Play.LastScreen(agreed));
        Assert.DoesNotContain("PrivacyWindow", Play.LastScreen(play.Run("wait 4\nshow\n")));
    }

    [Fact]
    public void HomeGuideLeavesOnlySpellUntilItIsTapped()
    {
        using var play = new Play();
        // While the home guide is up only Spell answers; ShopBtn is refused, and it works after
        // Spell is tapped.
        string output = play.Run("wait 4\ntap AgreeBtn\ntap ShopBtn\nshow\ntap Spell\nshow\n");
        Assert.Contains("[player] ShopBtn does not answer", output);
        Assert.Contains("IndexGuideWindow", output.Substring(0, output.IndexOf("> tap Spell")));
        string after = Play.LastScreen(output);
        Assert.DoesNotContain("IndexGuideWindow", after);
        Assert.Contains("ShopBtn [button]\n", after);
        Assert.DoesNotContain("IndexGuideWindow", Play.LastScreen(play.Run("wait 4\nshow\n")));
    }

    [Fact]
    public void SplashThenHomeFromANewSaveWhoseStaminaRefillsUpToTheMaximumAndIsReadBack()
    {
        using var play = new Play();
        // The leading show captures the splash, and the second printed screen is home. The refill
        // countdown starts at 04:5x and reads 01:xx after waiting 200; by 300, power has gone from
        // 5 to 6.
        string first = play.Run("show\n" + Play.Home + "show\nwait 200\nshow\nwait 100\nshow\n");
        string splash = first.Substring(0, first.IndexOf("> wait 4"));
        Assert.Contains("Loading [slider", splash);
        Assert.Contains("LoadintText \"加载中.", splash);
        string home = first.Split("== screen")[2];
        Assert.Contains("PowerText \"5\"", home);
        Assert.Contains("CointText \"200\"", home);
        Assert.Contains("PowerTime \"04:5", home);
        Assert.Contains("PowerTime \"01:", first);
        Assert.Contains("PowerText \"6\"", Play.LastScreen(first));
        Assert.Contains("\"power\":6", play.Save("gameData"));
        Assert.Contains("PowerText \"6\"", Play.LastScreen(play.Run("wait 4\nshow\n")));
        // At 10 the timer shows 体力满 rather than a countdown.
        File.WriteAllText(Path.Combine(play.Data, "gameData"), play.Save("gameData").Replace("\"power\":6", "\"power\":10"));
        Assert.Contains("PowerTime \"体力满\"", Play.LastScreen(play.Run("wait 4\nshow\n")));
    }

    [Fact]
    public void HomeShowAndHomeClickAreSent()
    {
        using var play = new Play();
        // Play.Home alone sends the home show event and a click naming Spell.
        string output = play.Run(Play.Home);
        Assert.Contains("[umeng] home_show", output);
        Assert.Contains("[umeng] home_click button_element=Spell", output);
    }
}

/*
 * Checks spelling mode through whole player runs. Pieces are moved with drag commands to points
 * around the answer area's centre at (540, 1210): two-piece levels put one piece 40 to each side,
 * and a top-to-bottom level stacks three pieces 80 apart. Most tests use a fresh Play with Open,
 * so the spelling guide is still active during play. Results are judged by printed screens, [ad]
 * lines and save files that persist across Run calls.
 */
using Xunit;

namespace Game.Tests;

/// <summary>Spelling mode: the level list, play, retry, cards, the video answer, the chest, the guide.</summary>
public class SpellTests
{
    /// <summary>The answer area is at (540, 1210): left-right pieces go 40 to each side of it.</summary>
    static string LeftRight(string left, string right, bool swap = false) =>
        $"drag {(swap ? right : left)} 500 1210\ndrag {(swap ? left : right)} 580 1210\ntap EnterBtn\n";

    const string Win1 = "drag spell_ming_ri 500 1210\ndrag spell_ming_yue 580 1210\ntap EnterBtn\n";
    /// <summary>
    /// Play.Home ends on the Spell tap, so tap 1 opens level 1 in the same first run.
    /// </summary>
    const string Open = Play.Home + "tap 1\n";

    [Fact]
    public void LevelListShowsClearedCurrentAndLockedAndALevelCostsStamina()
    {
        using var play = new Play();
        play.Run(Play.Home);
        play.SetSave("spellBreakThroughCount", 2);
        string output = play.Run("wait 4\ntap Spell\nshow\ntap 2\nshow\n");
        // Cutting the output before the echoed tap 2 leaves the list printed by the first show.
        string list = Play.LastScreen(output.Substring(0, output.IndexOf("> tap 2")));
        Assert.Contains("Text \"第 1 章\"", list);
        // Cleared count 2 marks level 1 cleared, level 2 current and level 3 locked and not
        // tappable.
        Assert.Contains("[button] [sprite Sprites/btn_level_unlock]\n              Text \"1\"", list);
        Assert.Contains("[button] [sprite Sprites/btn_level_select]\n              Text \"2\"", list);
        Assert.Contains("[button, not interactable] [sprite Sprites/btn_level_lock]\n              Text \"3\"", list);
        Assert.Contains("TittleText \"第2关\"", Play.LastScreen(output));
        Assert.Contains("\"power\":4,", play.Save("gameData"));

        play.SetSave("power", 0);
        string tired = play.Run("wait 4\ntap Spell\ntap 2\nshow\n");
        Assert.Contains("PowerNotEnoughWindow", Play.LastScreen(tired));
        Assert.DoesNotContain("SpellWindow\n", Play.LastScreen(tired));
    }

    [Fact]
    public void PlacingThePiecesAsTheStructureWantsWinsAndAWrongPlaceFails()
    {
        using var play = new Play();
        string output = play.Run(Open + Win1 + "show\n");
        string win = Play.LastScreen(output);
        Assert.Contains("ConteText \"明\"", win);
        Assert.Contains("PhraseText \"明天\"", win);
        Assert.Contains("CoinText \"+ 10\"", win);
        string save = play.Save("gameData");
        Assert.Contains("\"coin\":210,", save);
        Assert.Contains("\"spellBreakThroughCount\":2,", save);
        Assert.Contains("\"spellProgress\":1,", play.Save("dailyTask"));

        // swap puts mu2 on the left, the wrong order, which must end in FailWindow.
        string wrong = play.Run("wait 4\ntap Spell\ntap 2\n" + LeftRight("spell_lin_mu1", "spell_lin_mu2", swap: true) + "show\n");
        Assert.Contains("FailWindow", Play.LastScreen(wrong));

        play.SetSave("spellBreakThroughCount", 12);
        // Level 12 takes three pieces stacked through the answer area's centre at y 1290, 1210 and
        // 1130; as the last level, its win shows no Next.
        string three = play.Run("wait 4\ntap Spell\ntap 12\ndrag spell_yi_li 540 1290\ndrag spell_yi_ri 540 1210\ndrag spell_yi_xin 540 1130\ntap EnterBtn\nshow\n");
        string last = Play.LastScreen(three);
        Assert.Contains("ConteText \"意\"", last);
        Assert.DoesNotContain("NextBtn", last);
    }

    [Fact]
    public void RetryBackHomeAndNext()
    {
        using var play = new Play();
        string output = play.Run(Open + LeftRight("spell_ming_ri", "spell_ming_yue", swap: true) + "tap AgainBtn\nshow\n"
            + Win1 + "tap NextBtn\nshow\ntap BackBtn\nshow\n" + Win1.Replace("ming_ri", "lin_mu1").Replace("ming_yue", "lin_mu2") + "tap HomeBtn\nshow\n");
        // screens: level 1 after the retry, level 2 after Next, the list after Back, then home
        // after the Home tap.
        string[] screens = output.Split("== screen").Skip(1).ToArray();
        Assert.Contains("TittleText \"第1关\"", screens[0]);
        Assert.Contains("TittleText \"第2关\"", screens[1]);
        Assert.DoesNotContain("SpellWindow", screens[2]);
        Assert.Contains("GameDataIndexWindow", screens[2]);
        Assert.DoesNotContain("SpellIndexWindow", screens[3]);
        // Stamina 5, less the first open, the retry and Next, leaves 2.
        Assert.Contains("\"power\":2,", play.Save("gameData"));
    }

    [Fact]
    public void HintCardShowsTheAnswerAndIsBoughtWithCoinsWhenNoneAreLeft()
    {
        using var play = new Play();
        string output = play.Run(Open + "tap TipsBtn\nshow\n");
        Assert.Contains("ContentText \"明\"", Play.LastScreen(output));
        Assert.Contains("\"tips\":2,", play.Save("gameData"));

        // With no cards left, CoinBtn buys 5 for all 200 coins of the new save; the next attempt,
        // with 0 coins, gets CoinNotEnoughTipsWindow and no cards.
        play.SetSave("tips", 0);
        string buy = play.Run("wait 4\ntap Spell\ntap 1\ntap TipsBtn\ntap CoinBtn\nshow\n");
        Assert.Contains("TipsText \"+5\"", Play.LastScreen(buy));
        Assert.Contains("\"tips\":5,", play.Save("gameData"));
        Assert.Contains("\"coin\":0,", play.Save("gameData"));

        play.SetSave("tips", 0);
        string poor = play.Run("wait 4\ntap Spell\ntap 1\ntap TipsBtn\ntap CoinBtn\nshow\n");
        Assert.Contains("CoinNotEnoughTipsWindow", Play.LastScreen(poor));
        Assert.Contains("\"tips\":0,", play.Save("gameData"));
    }

    [Fact]
    public void JumpCardOpensTheNextLevelAndCountsTheSkippedOne()
    {
        using var play = new Play();
        // A jump opens level 2 and counts level 1 as cleared, raising the count to 2.
        string output = play.Run(Open + "tap JumpBtn\nshow\n");
        Assert.Contains("TittleText \"第2关\"", Play.LastScreen(output));
        Assert.Contains("\"jumps\":2,", play.Save("gameData"));
        Assert.Contains("\"spellBreakThroughCount\":2,", play.Save("gameData"));

        play.SetSave("jumps", 0);
        string buy = play.Run("wait 4\ntap Spell\ntap 2\ntap JumpBtn\ntap CoinBtn\nshow\n");
        Assert.Contains("JumpText \"+5\"", Play.LastScreen(buy));
        Assert.Contains("\"jumps\":5,", play.Save("gameData"));

        play.SetSave("spellBreakThroughCount", 12);
        Assert.DoesNotContain("JumpBtn", Play.LastScreen(play.Run("wait 4\ntap Spell\ntap 12\nshow\n")));
    }

    [Fact]
    public void AfterAWrongAnswerAVideoReopensTheLevelFreeWithTheAnswer()
    {
        using var play = new Play();
        using var server = new ConfigServer();
        // The swapped order fails; Tips then plays a video ad and reopens level 1 with its answer,
        // and stamina 4 shows the reopen cost nothing beyond the first open.
        string output = play.Run(Open + LeftRight("spell_ming_ri", "spell_ming_yue", swap: true) + "tap TipsBtn\nshow\n", env: server.Env);
        string screen = Play.LastScreen(output);
        Assert.Contains("[ad] showAd", output);
        Assert.Contains("TittleText \"第1关\"", screen);
        Assert.Contains("ContentText \"明\"", screen);
        Assert.Contains("\"power\":4,", play.Save("gameData"));
    }

    [Fact]
    public void EveryThirdWinFillsTheChestThatAVideoOpens()
    {
        using var play = new Play();
        using var server = new ConfigServer();
        // Three wins on levels 1 to 3; the first show comes after one win, when the chest bar is a
        // third full, and the second after the third win, when the chest window opens.
        string output = play.Run(Open + Win1 + "show\ntap NextBtn\n" + LeftRight("spell_lin_mu1", "spell_lin_mu2") + "tap NextBtn\n"
            + LeftRight("spell_hao_nv", "spell_hao_zi") + "show\ntap OpenBtn\nshow\n", env: server.Env);
        Assert.Contains("Front [fill 0.33]", output.Split("== screen")[1]);
        Assert.Contains("TreasureBoxWindow", output.Split("== screen")[2]);
        int coins = Play.ChestCoins(output);
        Assert.InRange(coins, 5, 29);
        // Home coins are 200 plus 10 for each of the three wins plus the chest, e.g. a 12-coin
        // chest gives 242; progress returns to 0.
        Assert.Contains($"CointText \"{230 + coins}\"", Play.LastScreen(output));
        Assert.Contains("\"treasureBoxProgress\":0,", play.Save("gameData"));
    }

    [Fact]
    public void SpellGuideFollowsTheDragsAndTheHintThenStaysClosed()
    {
        using var play = new Play();
        // Each show follows one step of the guide: before the drags, after the left piece, after
        // the right piece, and after Tips, when the guide has closed.
        string output = play.Run(Open + "show\ndrag spell_ming_ri 500 1210\nshow\ndrag spell_ming_yue 580 1210\nshow\ntap TipsBtn\nshow\n");
        string[] screens = output.Split("== screen").Skip(1).ToArray();
        Assert.Contains("GuideImageLeft", screens[0]);
        Assert.Contains("GuideImageRight", screens[1]);
        Assert.Contains("Circle", screens[2]);
        Assert.DoesNotContain("SpellGuideWindow", screens[3]);
        Assert.DoesNotContain("SpellGuideWindow", Play.LastScreen(play.Run("wait 4\ntap Spell\ntap 1\nshow\n")));
    }

    [Fact]
    public void EveryThirdWinShowsAnInterstitialOnceItsTimerHasRun()
    {
        using var play = new Play();
        using var server = new ConfigServer();
        string output = play.Run(Open + "wait 60\n" + Win1 + "tap NextBtn\n" + LeftRight("spell_lin_mu1", "spell_lin_mu2") + "tap NextBtn\n"
            + LeftRight("spell_hao_nv", "spell_hao_zi"), env: server.Env);
        // Splitting on the echoed EnterBtn taps makes wins[1] to wins[3] the output after each of
        // the three answers; only the third has the interstitial.
        string[] wins = output.Split("> tap EnterBtn");
        Assert.DoesNotContain("showInterstitialAd", wins[1] + wins[2]);
        Assert.Contains("[ad] showInterstitialAd", wins[3]);
    }
}

/*
 * Plays literacy levels through Play with scripted taps, drags and pointer moves and checks each
 * stage by its printed screens and saves. GuidesDone marks the three guides as finished in the
 * save, so the stages wait for JumpBtn instead of opening guide windows. Tests that need a fixed
 * puzzle pass --seed 1 to both runs, so the moves SolvePuzzle reads from the first run's screen
 * also fit the second run.
 */
using Xunit;

namespace Game.Tests;

/// <summary>Literacy mode: categories, the four stages 认 写 练 玩, unlocks, guides and the chest.</summary>
public class LiteracyTests
{
    /// <summary>
    /// Commands from a fresh start to the Type1 level list; tests append the tap on a level's word.
    /// </summary>
    const string Type1 = Play.Home + "tap HomeBtn\ntap Literacy\ntap Type1\n";

    /// <summary>The save says the literacy guides are done, so no stage moves on by itself.</summary>
    static void GuidesDone(Play play) => play.SetGuide("literatacyXie", "literatacyLian", "literatacyWan");

    [Fact]
    public void CategoriesShowTheirCountAndALevelCostsStamina()
    {
        using var play = new Play();
        string output = play.Run(Play.Home + "tap HomeBtn\ntap Literacy\nshow\ntap Type1\nshow\ntap 日\nshow\n");
        string[] screens = output.Split("== screen").Skip(1).ToArray();
        // On a fresh save Type1 reads 1/11 and Type2 still carries its Mask2 lock.
        Assert.Contains("Type1Text \"1/11\"", screens[0]);
        Assert.Contains("Mask2", screens[0]);
        Assert.Contains("[sprite Sprites/btn_level_select]\n              Text \"日\"", screens[1]);
        Assert.Contains("[button, not interactable] [sprite Sprites/btn_level_lock]\n              Text \"月\"", screens[1]);
        Assert.Contains("Word \"日\"", screens[2]);
        // Opening a level costs one stamina, so the starting 5 becomes 4 once 日 opens.
        Assert.Contains("\"power\":4,", play.Save("gameData"));
    }

    [Fact]
    public void RenShowsTheWordPlaysItsPinyinAndMovesOnToXie()
    {
        using var play = new Play();
        string output = play.Run(Type1 + "tap 日\nshow\ntap AudioBtn\nwait 3\nshow\n");
        string ren = output.Split("== screen")[1];
        Assert.Contains("Pinyin \"rì\"", ren);
        Assert.Contains("Phrase \"<color=red>日</color>出", ren);
        // The ri4 clip is expected twice: once from the AudioBtn tap and once without any tap.
        Assert.Equal(2, output.Split("[audio] PlayClipAtPoint Pinyin/ri4").Length - 1);
        Assert.Contains("Xie @", Play.LastScreen(output));
    }

    [Fact]
    public void XieDrawsAStrokeAndJumpMovesOn()
    {
        using var play = new Play();
        play.Run(Play.Home);
        GuidesDone(play);
        string output = play.Run("wait 4\ntap Literacy\ntap Type1\ntap 日\nwait 3\npress 540 900\nmove 560 950\nmove 580 1000\nrelease\nshow\ntap JumpBtn\nshow\n");
        // The pattern needs at least three points at z 15 on a cloned RawImage's line, one for the
        // press and one for each of the two moves.
        Assert.Matches(@"RawImage\(Clone\) \[line \(\d+\.\d, \d+\.\d, 15\.0\)( \(\d+\.\d, \d+\.\d, 15\.0\)){2,}\]", output);
        Assert.Contains("Lian\n", Play.LastScreen(output));
    }

    [Fact]
    public void LianRightMovesOnWrongFailsAndTheHelpAndHintShowTheWord()
    {
        using var play = new Play();
        play.Run(Play.Home);
        GuidesDone(play);
        const string ToLian = "wait 4\ntap Literacy\ntap Type1\ntap 日\nwait 3\ntap JumpBtn\n";
        string output = play.Run(ToLian + "wait 2\ntap HeleBtn\nshow\ntap TipsBtn\nshow\ntap EnterBtn\ntap 月\nshow\ntap AgainBtn\nshow\n");
        string[] screens = output.Split("== screen").Skip(1).ToArray();
        Assert.Contains("HelpTips\n", screens[0]);
        Assert.Contains("ContentText \"日\"", screens[1]);
        Assert.Contains("FailWindow", screens[2]);
        Assert.Contains("Lian\n", screens[3]);
        // Expected to be the starting 5 less one for opening 日 and one more for the AgainBtn
        // retry.
        Assert.Contains("\"power\":3,", play.Save("gameData"));

        string right = play.Run(ToLian + "tap 日\nshow\n");
        Assert.Contains("Board Mosaic", Play.LastScreen(right));

        // With the break-through count at 11, chapter 2 and its level 人 are expected to be open.
        play.SetSave("LiteracyType1BreakThroughCount", 11);
        string last = play.Run("wait 4\ntap Literacy\ntap Type1\ntap 第 2 章\ntap 人\nwait 3\ntap JumpBtn\ntap 人\nshow\n");
        Assert.Contains("Board Mosaic", Play.LastScreen(last));
    }

    [Fact]
    public void WanPuzzleShowsItsPreviewAndSolvingItPaysOnce()
    {
        using var play = new Play();
        play.Run(Play.Home);
        GuidesDone(play);
        const string ToWan = "wait 4\ntap Literacy\ntap Type1\ntap 日\nwait 3\ntap JumpBtn\ntap JumpBtn\nmove 540 1800\ntap TipsBtn\nshow\n";
        string wan = play.Run(ToWan, "--seed 1");
        Assert.Contains("Preview [texture 日]", Play.LastScreen(wan));
        // SolvePuzzle reads the board from the shown screen. Its first three lines make the first
        // swap, and the show after them checks that a partly solved board is no success yet.
        string[] moves = Play.SolvePuzzle(wan).Split('\n');
        string firstSwap = string.Join("\n", moves.Take(3)) + "\nshow\n";
        string output = play.Run(ToWan + firstSwap + string.Join("\n", moves.Skip(3)) + "show\n", "--seed 1");
        string swapped = output.Split("== screen")[2];
        Assert.Contains("Board Mosaic", swapped);
        Assert.DoesNotContain("SuccessWindow", swapped);
        string screen = Play.LastScreen(output);
        Assert.Contains("ConteText \"日\"", screen);
        Assert.Contains("CoinText \"+ 10\"", screen);
        string save = play.Save("gameData");
        // 210 is the starting 200 plus the 10 paid for the solve, and the solve also counts toward
        // the daily literacy task.
        Assert.Contains("\"coin\":210,", save);
        Assert.Contains("\"LiteracyType1BreakThroughCount\":2,", save);
        Assert.Contains("\"literatacyProgress\":1,", play.Save("dailyTask"));
    }

    [Fact]
    public void Type2And3UnlockWithCoinsOrVideos()
    {
        using var play = new Play();
        play.Run(Play.Home);
        string poor = play.Run("wait 4\ntap Literacy\ntap Type2\ntap CoinBtn\nshow\n");
        Assert.Contains("CoinNotEnoughTipsWindow", Play.LastScreen(poor));

        play.SetSave("coin", 300);
        play.Run("wait 4\ntap Literacy\ntap Type2\ntap CoinBtn\n");
        // Type2 costs all 300 coins, and the next run must still show it unlocked (no Mask2).
        Assert.Contains("\"coin\":0,", play.Save("gameData"));
        string kept = play.Run("wait 4\ntap Literacy\nshow\n");
        Assert.DoesNotContain("Mask2", Play.LastScreen(kept));

        using var server = new ConfigServer();
        string video = play.Run("wait 4\ntap Literacy\ntap Type3\ntap AdvBtn\ntap AdvBtn\nshow\ntap AdvBtn\nshow\n", env: server.Env);
        // After two AdvBtn taps the label reads 视频解锁(1); the third tap saves literatacyType3Unlock
        // and opens the level list.
        Assert.Contains("AdvText \"视频解锁(1)\"", video.Split("== screen")[1]);
        Assert.Contains("\"literatacyType3Unlock\":true", play.Save("gameData"));
        Assert.Contains("Text \"大\"", Play.LastScreen(video));
    }

    [Fact]
    public void LiteracyGuidesRunOnceAndAreSaved()
    {
        // The probe run shows the guides in order, Xie, Lian and Wan, as each stage opens. Its
        // last screen gives the board that a fresh Play then solves to save all three guides.
        const string Guided = Type1 + "tap 日\nwait 3\nshow\nwait 5\nshow\ntap 日\nshow\n";
        using var probe = new Play();
        string output = probe.Run(Guided, "--seed 1");
        string[] screens = output.Split("== screen").Skip(1).ToArray();
        Assert.Contains("LteratacyGuideWindow\n      Xie\n", screens[0]);
        Assert.Contains("LteratacyGuideWindow\n      Lian\n", screens[1]);
        Assert.Contains("LteratacyGuideWindow\n      Wan\n", screens[2]);

        using var play = new Play();
        play.Run(Guided + Play.SolvePuzzle(output), "--seed 1");
        Assert.Contains("\"literatacyXie\":true,\"literatacyLian\":true,\"literatacyWan\":true", play.Save("guide"));
        Assert.DoesNotContain("LteratacyGuideWindow", Play.LastScreen(play.Run("wait 4\ntap Literacy\ntap Type1\ntap 月\nwait 3\nshow\n")));
    }

    [Fact]
    public void LiteracyChestPaysFromItsOwnRows()
    {
        using var play = new Play();
        play.Run(Play.Home);
        GuidesDone(play);
        // With treasureBoxProgress at 2, this solve is expected to open the chest, whose coins
        // must be from 60 to 89.
        play.SetSave("treasureBoxProgress", 2);
        using var server = new ConfigServer();
        const string ToWan = "wait 4\ntap Literacy\ntap Type1\ntap 日\nwait 3\ntap JumpBtn\ntap JumpBtn\nshow\n";
        string wan = play.Run(ToWan, "--seed 1", server.Env);
        string output = play.Run(ToWan + Play.SolvePuzzle(wan) + "move 540 1800\ntap OpenBtn\nshow\n", "--seed 1", server.Env);
        Assert.InRange(Play.ChestCoins(output), 60, 89);
    }
}

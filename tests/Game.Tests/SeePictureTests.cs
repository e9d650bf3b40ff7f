/*
 * Checks see-picture mode through whole player runs, one process per Run, judging by printed
 * screens and by substrings of the JSON save files. Ready finishes consent and the home guide,
 * then marks the see-picture guide done and hands back type1, the script that opens the Type1
 * level list. Saves persist across Run calls on one Play, so later runs in a test inherit coins,
 * cleared counts and cards. SetSave, or a direct write to the settings file, changes them between
 * runs.
 */
using Xunit;

namespace Game.Tests;

/// <summary>See-picture mode: categories, play, retry and cards, unlocks, the guide and the chest.</summary>
public class SeePictureTests
{
    /// <summary>A first start with the home and see-picture guides done, at the Type1 level list.</summary>
    static Play Ready(out string type1)
    {
        var play = new Play();
        play.Run(Play.Home);
        play.SetGuide("seePicture");
        // Every Run restarts the player, so each script must wait and navigate from home again.
        type1 = "wait 4\ntap SeePicture\ntap Type1\n";
        return play;
    }

    [Fact]
    public void CategoriesShowTheirCountAndALevelCostsStamina()
    {
        using var play = Ready(out string type1);
        // This script shows the category screen before Type1, so it spells out the steps instead
        // of using type1.
        string output = play.Run("wait 4\ntap SeePicture\nshow\ntap Type1\ntap 1\nshow\n");
        Assert.Contains("Type1Text \"1/5\"", output.Split("== screen")[1]);
        string level = Play.LastScreen(output);
        Assert.Contains("ContentImage [sprite SeePicture/oracle_ri]", level);
        Assert.Contains("Text \"月\"", level);
        // Opening level 1 took one stamina from the starting 5.
        Assert.Contains("\"power\":4,", play.Save("gameData"));
    }

    [Fact]
    public void TheRightAnswerWinsOnceAndAWrongOneVibratesAndFails()
    {
        using var play = Ready(out string type1);
        string output = play.Run(type1 + "tap 1\ntap 日\nshow\n");
        string win = Play.LastScreen(output);
        Assert.Contains("ContentText \"日\"", win);
        Assert.Contains("AnswerImage [sprite SeePicture/oracle_ri]", win);
        Assert.Contains("CoinText \"+ 10\"", win);
        // The first win adds 10 to the starting 200 coins; the replay below must not pay again.
        Assert.Contains("\"coin\":210,", play.Save("gameData"));
        Assert.Contains("\"SeePictureType1BreakThroughCount\":2,", play.Save("gameData"));
        Assert.Contains("\"seePictureProgress\":1,", play.Save("dailyTask"));
        string replay = play.Run(type1 + "tap 1\ntap 日\n");
        Assert.Contains("\"coin\":210,", play.Save("gameData"));

        string wrong = play.Run(type1 + "tap 1\ntap 月\nshow\n");
        Assert.Contains("[vibrate]", wrong);
        Assert.Contains("[sprite Sprites/error]\n          Text \"月\"", Play.LastScreen(wrong));
        Assert.Contains("FailWindow", Play.LastScreen(wrong));
        // isPrivacy stays true so consent is not asked again; isShake false is what stops the next
        // wrong answer from printing [vibrate].
        File.WriteAllText(Path.Combine(play.Data, "settings"), "{\"isPrivacy\":true,\"isShake\":false,\"isAudio\":true}");
        Assert.DoesNotContain("[vibrate]", play.Run(type1 + "tap 1\ntap 月\n"));
    }

    [Fact]
    public void RetryBackHomeNextHintJumpAndTheVideoAnswer()
    {
        using var play = Ready(out string type1);
        string output = play.Run(type1 + "tap 1\ntap 月\ntap AgainBtn\nshow\ntap 日\ntap NextBtn\nshow\ntap TipsBtn\nshow\ntap EnterBtn\ntap JumpBtn\nshow\ntap BackBtn\nshow\ntap HomeBtn\nshow\n");
        // screens holds each printed screen in order: retried level 1, level 2 after Next, its
        // hint, level 3 after the jump, then the screens after Back and after Home.
        string[] screens = output.Split("== screen").Skip(1).ToArray();
        Assert.Contains("TittleText \"第1关\"", screens[0]);
        Assert.DoesNotContain("FailWindow", screens[0]);
        Assert.Contains("TittleText \"第2关\"", screens[1]);
        Assert.Contains("ContentText \"月\"", screens[2]);
        Assert.Contains("AnswerImage [sprite SeePicture/oracle_yue]", screens[2]);
        Assert.Contains("TittleText \"第3关\"", screens[3]);
        Assert.DoesNotContain("SeePictureWindow", screens[4]);
        Assert.DoesNotContain("SeePictureIndexWindow", screens[5]);
        // One hint card and one jump card were spent, leaving 2 of each.
        Assert.Contains("\"tips\":2,\"jumps\":2,", play.Save("gameData"));

        play.SetSave("SeePictureType1BreakThroughCount", 5);
        string last = play.Run(type1 + "tap 5\nshow\ntap 人\nshow\n");
        Assert.DoesNotContain("JumpBtn", last.Split("== screen")[1]);
        Assert.DoesNotContain("NextBtn", Play.LastScreen(last));

        // Level opens in the earlier runs used up stamina, so it is restored before the video run.
        play.SetSave("power", 5);
        using var server = new ConfigServer();
        string video = play.Run(type1 + "tap 1\ntap 月\ntap TipsBtn\nshow\n", env: server.Env);
        Assert.Contains("[ad] showAd", video);
        Assert.Contains("ContentText \"日\"", Play.LastScreen(video));
    }

    [Fact]
    public void AnimalsAndWordUnlockWithCoinsOrVideos()
    {
        using var play = Ready(out string type1);
        // A new save's 200 coins cannot pay for the Type2 unlock.
        string poor = play.Run("wait 4\ntap SeePicture\ntap Type2\ntap CoinBtn\nshow\n");
        Assert.Contains("CoinNotEnoughTipsWindow", Play.LastScreen(poor));

        play.SetSave("coin", 300);
        string bought = play.Run("wait 4\ntap SeePicture\ntap Type2\ntap CoinBtn\nshow\n");
        // 300 coins go to 0, so the unlock costs all 300.
        Assert.Contains("\"coin\":0,", play.Save("gameData"));
        Assert.Contains("\"seePictureUnlockAnimals\":true", play.Save("gameData"));
        Assert.DoesNotContain("Mask2", Play.LastScreen(play.Run("wait 4\ntap SeePicture\nshow\n")));

        using var server = new ConfigServer();
        // The first show comes after two AdvBtn taps and reads 视频解锁(1); the third tap completes
        // the unlock, and level 1 of the word category answers with apple.
        string video = play.Run("wait 4\ntap SeePicture\ntap Type3\ntap AdvBtn\ntap AdvBtn\nshow\ntap AdvBtn\ntap 1\ntap apple\nshow\n", env: server.Env);
        Assert.Contains("AdvText \"视频解锁(1)\"", video.Split("== screen")[1]);
        Assert.Contains("\"seePictureUnlockWord\":true", play.Save("gameData"));
        Assert.Contains("EnglishText \"apple\"", Play.LastScreen(video));
    }

    [Fact]
    public void TheGuideShowsTheRightAnswerAndTappingItWins()
    {
        using var play = new Play();
        // A fresh Play without SetGuide, so the guide opens over level 1; tapping the answer it
        // points at wins and saves the guide flag.
        string output = play.Run(Play.Home + "tap HomeBtn\ntap SeePicture\ntap Type1\ntap 1\nshow\ntap 日\nshow\n");
        Assert.Contains("SeePictureGuideWindow\n", output.Split("== screen")[1]);
        string win = Play.LastScreen(output);
        Assert.DoesNotContain("SeePictureGuideWindow", win);
        Assert.Contains("SeePictureSuccesssWindow", win);
        Assert.Contains("\"seePicture\":true", play.Save("guide"));
        Assert.DoesNotContain("SeePictureGuideWindow", Play.LastScreen(play.Run("wait 4\ntap SeePicture\ntap Type1\ntap 1\nshow\n")));
    }

    [Fact]
    public void SeePictureChestPaysFromItsOwnRows()
    {
        using var play = Ready(out string type1);
        play.SetSave("treasureBoxProgress", 2);
        using var server = new ConfigServer();
        string output = play.Run(type1 + "tap 1\ntap 日\ntap OpenBtn\nshow\n", env: server.Env);
        // Progress 2 makes this win fill the chest, whose payout in this mode must lie in 30 to 59
        // coins.
        Assert.InRange(Play.ChestCoins(output), 30, 59);
    }
}

/*
 * Checks quiz mode by running the player as a new process on each Run call and reading what it
 * prints. Ready finishes consent and the home guide, then marks the quiz guide done so its window
 * does not cover later screens. Scripts open the quiz with Quiz, read the screens printed by show,
 * and check the gameData and dailyTask files by substring. These files persist between Run calls
 * on one Play, so each run sees what earlier runs saved.
 */
using Xunit;

namespace Game.Tests;

/// <summary>Quiz mode: the question list, answers, retry and cards, the guide and the chest.</summary>
public class QuizTests
{
    const string Quiz = "wait 4\ntap InterstingAnswer\n";

    /// <summary>
    /// The first Run is needed to create the save files; SetGuide then overwrites the guide file
    /// with index and interstingAnswer set.
    /// </summary>
    static Play Ready()
    {
        var play = new Play();
        play.Run(Play.Home);
        play.SetGuide("interstingAnswer");
        return play;
    }

    [Fact]
    public void QuestionListOpensAQuestionForStamina()
    {
        using var play = Ready();
        string output = play.Run(Quiz + "show\ntap 1\nshow\n");
        // Index 1 of the split is the first printed screen, the question list, before tap 1 opens
        // level 1.
        string list = output.Split("== screen")[1];
        Assert.Contains("Text \"第 1 章\"", list);
        Assert.Contains("[button, not interactable] [sprite Sprites/btn_level_lock]\n              Text \"2\"", list);
        string question = Play.LastScreen(output);
        Assert.Contains("Timu \"“日”和“月”合在一起是什么字？\"", question);
        Assert.Contains("Text \"旦\"", question);
        // Opening level 1 took one stamina from the new save's 5.
        Assert.Contains("\"power\":4,", play.Save("gameData"));
    }

    [Fact]
    public void TheRightLetterWinsOnceAndAnotherVibratesAndFails()
    {
        using var play = Ready();
        // A first win pays 10 on top of the starting 200 coins and moves the cleared count from 1
        // to 2.
        string win = Play.LastScreen(play.Run(Quiz + "tap 1\ntap 明\nshow\n"));
        Assert.Contains("TittleText \"答对了<color=orange>1</color>题\"", win);
        Assert.Contains("CoinText \"+ 10\"", win);
        Assert.Contains("\"coin\":210,", play.Save("gameData"));
        Assert.Contains("\"InterestingQuestionBreakThroughCount\":2,", play.Save("gameData"));
        Assert.Contains("\"interstingAnswerProgress\":1}", play.Save("dailyTask"));
        // Winning level 1 again leaves coin at 210, so a level pays only the first time.
        play.Run(Quiz + "tap 1\ntap 明\n");
        Assert.Contains("\"coin\":210,", play.Save("gameData"));

        string wrong = play.Run(Quiz + "tap 1\ntap 朋\nshow\n");
        Assert.Contains("[vibrate]", wrong);
        Assert.Contains("FailWindow", Play.LastScreen(wrong));
    }

    [Fact]
    public void RetryBackHomeNextHintJumpAndTheVideoHint()
    {
        using var play = Ready();
        string output = play.Run(Quiz + "tap 1\ntap 朋\ntap AgainBtn\nshow\ntap 明\ntap NextBtn\nshow\ntap TipsBtn\nshow\ntap EnterBtn\ntap JumpBtn\nshow\ntap BackBtn\nshow\ntap HomeBtn\nshow\n");
        string[] screens = output.Split("== screen").Skip(1).ToArray();
        Assert.Contains("TittleText \"第1关\"", screens[0]);
        Assert.Contains("TittleText \"第2关\"", screens[1]);
        Assert.Contains("Why \"“河”的左边是三点水，和水有关。\"", screens[2]);
        Assert.Contains("Answer \"河\"", screens[2]);
        Assert.Contains("TittleText \"第3关\"", screens[3]);
        Assert.DoesNotContain("InterstingAnswerWindow", screens[4]);
        Assert.DoesNotContain("InterstingAnswerIndexWindow", screens[5]);
        Assert.Contains("\"tips\":2,\"jumps\":2,", play.Save("gameData"));

        play.SetSave("InterestingQuestionBreakThroughCount", 5);
        play.SetSave("power", 5);
        // Stamina was spent by the earlier runs, so it is reset first; level 5 shows no Jump
        // before the answer and no Next after the win.
        string last = play.Run(Quiz + "tap 5\nshow\ntap 飞\nshow\n");
        Assert.DoesNotContain("JumpBtn", last.Split("== screen")[1]);
        Assert.DoesNotContain("NextBtn", Play.LastScreen(last));

        // After a wrong answer the Tips button goes through a video ad here, so the ad-switch
        // server must run and its UNITY_HOSTS setting is passed in.
        using var server = new ConfigServer();
        string video = play.Run(Quiz + "tap 1\ntap 朋\ntap TipsBtn\nshow\n", env: server.Env);
        Assert.Contains("[ad] showAd", video);
        Assert.Contains("Why \"日字旁加月，就是明亮的“明”。\"", Play.LastScreen(video));
        Assert.Contains("Answer \"明\"", Play.LastScreen(video));
    }

    [Fact]
    public void TheQuizGuideRunsOnceAndIsSaved()
    {
        using var play = new Play();
        string output = play.Run(Play.Home + "tap HomeBtn\ntap InterstingAnswer\ntap 1\nshow\ntap 明\nshow\n");
        Assert.Contains("InterstingAnswerGuideWIndow\n", output.Split("== screen")[1]);
        Assert.Contains("InterstingAnswerSuccessWindow", Play.LastScreen(output));
        Assert.Contains("\"interstingAnswer\":true", play.Save("guide"));
        Assert.DoesNotContain("InterstingAnswerGuideWIndow", Play.LastScreen(play.Run(Quiz + "tap 1\nshow\n")));
    }

    [Fact]
    public void QuizChestPaysFromItsOwnRows()
    {
        using var play = Ready();
        // With progress at 2 this win fills the chest, and its coins must fall within 90 to 119.
        play.SetSave("treasureBoxProgress", 2);
        using var server = new ConfigServer();
        Assert.InRange(Play.ChestCoins(play.Run(Quiz + "tap 1\ntap 明\ntap OpenBtn\nshow\n", env: server.Env)), 90, 119);
    }
}

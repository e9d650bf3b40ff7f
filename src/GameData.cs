/*
 * Plain data classes with public fields and no logic. They hold player state, settings, today's
 * task progress and sign-in, guide flags and reward amounts, one row type per configuration or
 * question table, and wrappers that each hold a list of a row type. The date-string defaults come
 * from DateTime.Now when an instance is built, not when the field is read. DailyTaskWindow reads
 * TodayProgress, TodaySign and DailyTask rows through Constants and builds PropReward from
 * DailyTask amounts.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 玩家数据
/// </summary>
public class GameData
{
    /// <summary>
    /// 体力
    /// </summary>
    public int power;
    /// <summary>
    /// 金币
    /// </summary>
    public int coin;
    /// <summary>
    /// 提示卡
    /// </summary>
    public int tips;
    /// <summary>
    /// 跳关卡
    /// </summary>
    public int jumps;
    /// <summary>
    /// 观看视频奖励体力
    /// </summary>
    public int watchVideoRewardPower;
    /// <summary>
    /// 观看视频奖励金币
    /// </summary>
    public int watchVideoRewardCoin;
    /// <summary>
    /// 最大体力
    /// </summary>
    public int maXPower = 10;
    /// <summary>
    /// 当前时间
    /// </summary>
    public string currentDateTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
    /// <summary>
    /// 最强拼写突破过关卡数
    /// </summary>
    public int spellBreakThroughCount;
    /// <summary>
    /// 宝箱当前进度
    /// </summary>
    public int treasureBoxProgress;
    //识字小入门
    /// <summary>
    /// 主题配对过关数量
    /// </summary>
    public int LiteracyType1BreakThroughCount;
    /// <summary>
    /// 成语填词过关数量
    /// </summary>
    public int LiteracyType2BreakThroughCount;
    /// <summary>
    /// 一词多义过关数量
    /// </summary>
    public int LiteracyType3BreakThroughCount;

    //看图突破
    /// <summary>
    /// 识别图片通关数量
    /// </summary>
    public int SeePictureType1BreakThroughCount;
    /// <summary>
    /// 猜词通关数量
    /// </summary>
    public int SeePictureType2BreakThroughCount;
    /// <summary>
    /// 看字读音通关数量
    /// </summary>
    public int SeePictureType3BreakThroughCount;

    /// <summary>
    /// 趣味答题模块通关数量
    /// </summary>
    public int InterestingQuestionBreakThroughCount;
    /// <summary>
    /// 猜词解锁
    /// </summary>
    public bool seePictureUnlockWord;
    /// <summary>
    /// 看图识声解锁
    /// </summary>
    public bool seePictureUnlockAnimals;
    /// <summary>
    /// 一次多义第三关解锁
    /// </summary>
    public bool literatacyType3Unlock;
    /// <summary>
    /// 成语填词第三关解锁
    /// </summary>
    public bool literatacyType2Unlock;
}
/// <summary>
/// Shake and audio default to on and isPrivacy to off; the two string fields start with fixed
/// texts.
/// </summary>
public class Settings
{
    public bool isPrivacy;
    /// <summary>
    /// 震动
    /// </summary>
    public bool isShake = true;
    /// <summary>
    /// 声音
    /// </summary>
    public bool isAudio = true;
    /// <summary>
    /// 意见反馈邮箱
    /// </summary>
    public string suggestions = "feedback@mail.example";
    /// <summary>
    /// 隐私政策
    /// </summary>
    public string privacy = "http://app.example/privacy.html";
}
/// <summary>
/// 今日进度
/// </summary>
public class TodayProgress
{
    /// <summary>
    /// 今天日期
    /// </summary>
    public string today = DateTime.Now.ToString("yyyy-MM-dd");
    /// <summary>
    /// DailyTaskWindow compares these counters against DailyTask.ProgressCount: rows 1–4 use
    /// spellProgress, 5–8 seePictureProgress, 9–12 literatacyProgress and 13–16
    /// interstingAnswerProgress. All four start at 0.
    /// </summary>
    public int spellProgress;
    public int literatacyProgress;
    public int seePictureProgress;
    public int interstingAnswerProgress;

}
/// <summary>
/// 今日签到
/// </summary>
public class TodaySign
{
    /// <summary>
    /// 今天日期
    /// </summary>
    public string today = DateTime.Now.ToString("yyyy-MM-dd");
    public int signDays;
    /// <summary>
    /// 今天是否签到
    /// </summary>
    public bool todayIsSign;
}
/// <summary>
/// 新手引导
/// </summary>
public class Guide
{
    public bool index;
    public bool spell;
    public bool literatacyXie;
    public bool literatacyLian;
    public bool literatacyWan;
    public bool seePicture;
    public bool interstingAnswer;
}
/// <summary>
/// 道具奖励
/// </summary>
public class PropReward
{
    /// <summary>
    /// 金币
    /// </summary>
    public int coinCount;
    /// <summary>
    /// 体力
    /// </summary>
    public int powerCount;
    /// <summary>
    /// 提示卡
    /// </summary>
    public int tipsCount;
    /// <summary>
    /// 跳层卡
    /// </summary>
    public int jumpCount;
}
public class InitialValueSetting
{
    public string Props;
    public int InitialValue;
    public int Upperlimit;
    public string Remarks;
}
public class SigninConfiguration
{
    public int Time;
    public string Reward;
    public int Quantity;
} 
/// <summary>
/// One daily task row. DailyTaskWindow shows Content as the title, fills the bar against
/// ProgressCount and builds the reward key from it. Row 0 is the sign-in task.
/// </summary>
public class DailyTask
{
    public string Module;
    public int ProgressCount;
    public string Content;
    public int TaskLevel;
    /// <summary>
    /// On a claim, this value and TreasureGetPower become PropReward.coinCount and powerCount; tips
    /// and jumps stay 0.
    /// </summary>
    public int TreasureGetCoin;
    public int TreasureGetPower;
    public int RewardCountToday;
}
public class GameBreakthrough  //游戏闯关数值配置表
{
    public string GameModule;
    public int DepletePower;
    public int RewardCoins;
}
public class GameUnlock  //游戏解锁数值配置表 GameUnlock.csv
{
    public string GameModule;
    public int UnlockGoldCoins;
    public int VideoViews;
}
public class GameTreasure  //游戏宝箱数值配置表 GameTreasure.csv
{
    public string GameModule;
    public string Props;
    public int min;
    public int max;
    public float Probability;
}
public class PropsConfig   //游戏道具配置表 PropsConfig.csv
{
    public string Props;
    public int Count;
    public int Price;
    public string Remarks;
}
/// <summary>
/// Here ID is a string and Type an integer, while the other question rows use integer IDs.
/// </summary>
public class LiteracyPractice  //识字小入门  LiteracyPractice.csv
{
    public string  ID;
    public string Word;
    public string Pinyin;
    public string  PinyinFile;
    public int Strokes;
    public string Radical ;
    public string Phrase;
    public int  Type ;
}
/// <summary>
/// Three parallel groups of fields, Zi, Gen and Pic, numbered 1 to 3, hold three entries per row.
/// </summary>
public class StrongestSpelling
{
    public int ID;
    public string structure;
    public string Answer;
    public string Phrase;
    public string Zi1;
    public string Gen1;
    public string Pic1;
    public string Zi2;
    public string Gen2;
    public string Pic2;
    public string Zi3;
    public string Gen3;
    public string Pic3;
}
/// <summary>
/// SeePicturesOracle, SeePicturesAnimal and SeePictureWord have identical fields, four ziduan
/// strings beside RightAnswer; SeePicture below repeats them and adds Type.
/// </summary>
public class SeePicturesOracle
{
    public int Id;
    public string FileName;
    public string RightAnswer;
    public string ziduan1;
    public string ziduan2;
    public string ziduan3;
    public string ziduan4;
}
public class SeePicturesAnimal
{
    public int Id;
    public string FileName;
    public string RightAnswer;
    public string ziduan1;
    public string ziduan2;
    public string ziduan3;
    public string ziduan4;
}
public class SeePictureWord
{
    public int Id;
    public string FileName;
    public string RightAnswer;
    public string ziduan1;
    public string ziduan2;
    public string ziduan3;
    public string ziduan4;
}
public class InterestingQuestion
{
    public int ID;
    public string  Tittle;
    public string RightAnswer;
    public string OptionA;
    public string OptionB;
    public string OptionC;
    public string OptionD;
    public string  Why;
}
#region 不同的Csv表连表的列表
/// <summary>
/// 最强拼写连表列表
/// </summary>
public class StrongestSpelList
{
    /// <summary>
    /// Each wrapper's list field is named after its row type and starts null until assigned.
    /// </summary>
    public List<StrongestSpelling> StrongestSpelling;
}

/// <summary>
/// 初始值设置的列表
/// </summary>
public class InitialValueSettingList
{
    /// <summary>
    /// Unlike the other wrappers, this list field is named list, not after its row type.
    /// </summary>
    public List<InitialValueSetting> list;
}
/// <summary>
/// 游戏闯关数值配置表的列表
/// </summary>
public class GameBreakthroughList
{
    public List<GameBreakthrough> GameBreakthrough;
}
/// <summary>
/// game小宝箱表的列表
/// </summary>
public class GameTreasureList
{
    public List<GameTreasure> GameTreasure;
}
/// <summary>
/// 识字小入门(巩固练习)数据表
/// </summary>
public class LiteracyPracticeList
{
    /// <summary>
    /// LiteracyPractice holds all rows, while Type1 to Type3 start null; nothing in these classes
    /// fills them from the Type field.
    /// </summary>
    public List<LiteracyPractice> LiteracyPractice;
    public List<LiteracyPractice> Type1;
    public List<LiteracyPractice> Type2;
    public List<LiteracyPractice> Type3;
}
/// <summary>
/// 不同试卷类型的看图突破数据表合表
/// </summary>
public class SeePicturesList
{
    public List<SeePicturesOracle> SeePicturesOracle;
    public List<SeePicturesAnimal> SeePicturesAnimal;
    public List<SeePictureWord> SeePictureWord;
    /// <summary>
    /// These three start as empty lists, unlike the other wrapper lists, so they can be added to
    /// without a null check.
    /// </summary>
    public List<SeePicture> Type1 = new List<SeePicture>();
    public List<SeePicture> Type2 = new List<SeePicture>();
    public List<SeePicture> Type3 = new List<SeePicture>();
}
/// <summary>
/// 趣味答题表的列表
/// </summary>
public class InterestingQuestionList
{
    public List<InterestingQuestion> InterestingQuestion  ;
}
/// <summary>
/// 看图突破的连表列表
/// </summary>
public class SeePicture
{
    /// <summary>
    /// Row shape for the Type1 to Type3 lists of SeePicturesList: the picture fields plus an
    /// integer Type.
    /// </summary>
    public int Id;
    public string FileName;
    public string RightAnswer;
    public string ziduan1;
    public string ziduan2;
    public string ziduan3;
    public string ziduan4;
    public int Type;
}
public class DailyTaskList
{
    /// <summary>
    /// DailyTaskWindow indexes this list directly, using element 0 for the sign-in row and 1 up to
    /// Count - 5 for cloned rows. The list must therefore be filled before that window registers
    /// its events.
    /// </summary>
    public List<DailyTask> DailyTask;
}
public class SigninConfigurationList
{
    public List<SigninConfiguration> SigninConfiguration;
}
public class GameUnlockList
{
    public List<GameUnlock> GameUnlock;
}
public class PropsConfigList
{
    public List<PropsConfig> PropsConfig;
}
#endregion

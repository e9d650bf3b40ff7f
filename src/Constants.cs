/// <summary>
/// 全局数据：存档、设置、今日数据、配置表和当前选择的模式
/// </summary>
public static class Constants
{
    /// <summary>
    /// These stay null until a manager reads them: SettingsManager fills settings, GuideManager
    /// fills guide, SignManager fills todaySign and DailyTaskManager fills todayProgress.
    /// </summary>
    public static GameData gameData;
    public static Settings settings;
    public static Guide guide;
    public static TodaySign todaySign;
    /// <summary>
    /// After DailyTaskManager.ReadDailyTask this is the same object as that manager's
    /// save.todayProgress, and WriteDailyTask copies whatever this field holds back into the save.
    /// </summary>
    public static TodayProgress todayProgress;
    public static int maxPower;
    /// <summary>
    /// 配置文件原文
    /// </summary>
    public static string initValue;
    public static string tiku;
    public static StrongestSpelList StrongestSpelList;
    public static LiteracyPracticeList literacyPracticeList;
    public static SeePicturesList seePicturesList;
    public static InterestingQuestionList InterestingQuestionList;
    public static GameBreakthroughList GameBreakthroughList;
    public static GameTreasureList GameTreasureList;
    public static SigninConfigurationList SigninConfigurationList;
    public static DailyTaskList DailyTaskList;
    public static GameUnlockList GameUnlockList;
    public static PropsConfigList PropsConfigList;
    public static TreasureBoxType treasureBoxType;
    /// <summary>
    /// 当前识字分类和看图分类，1、2、3
    /// </summary>
    public static int LiteracyPracticeType;
    /// <summary>
    /// Holds the current category the same way; LiteracyPracticeType's enum values 1 to 3 match
    /// only the literacy field.
    /// </summary>
    public static int SeePictureType;
    /// <summary>
    /// 过关次数，每3次弹一次插屏
    /// </summary>
    public static int breakThroughCount;
}

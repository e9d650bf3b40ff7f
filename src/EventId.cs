/// <summary>
/// gameDataEvent的事件名
/// </summary>
public static class EventId
{
    /// <summary>
    /// These are the event names used on gameDataEvent. Spellings such as LiteratacyGuideWan must
    /// match exactly on both sides.
    /// </summary>
    public const string gameData = "gameData";
    public const string PowerTimer = "PowerTimer";
    public const string TodayProgress = "TodayProgress";
    public const string TodaySignIn = "TodaySignIn";
    /// <summary>
    /// The payload is the count of unclaimed task boxes as a string, sent by
    /// DailyTaskManager.GetReadyRewardCount.
    /// </summary>
    public const string TaskRewardCount = "TaskRewardCount";
    public const string SpellGuide = "SpellGuide";
    public const string LiteracyIndexLeftButton = "LiteracyIndexLeftButton";
    public const string SeePictureIndexLeftButton = "SeePictureIndexLeftButton";
    public const string LiteracySuccess = "LiteracySuccess";
    public const string LiteratacyGuideWan = "LiteratacyGuideWan";
    public const string LiteratacyPintuGOActive = "LiteratacyPintuGOActive";
    public const string OpenHelpTips = "OpenHelpTips";
    public const string PintuPreviewImage = "PintuPreviewImage";
}

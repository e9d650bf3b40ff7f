/// <summary>
/// adEvent的事件名
/// </summary>
public static class AdEventId
{
    /// <summary>
    /// These are the event names used on the adEvent dispatcher. Each value spells the same as its
    /// constant, so a listener must use exactly this spelling.
    /// </summary>
    public const string RewardSuccess = "RewardSuccess";
    public const string RewardFail = "RewardFail";
    public const string InterstitialSuccess = "InterstitialSuccess";
    public const string InterstitialFail = "InterstitialFail";
}

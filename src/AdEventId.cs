/// <summary>
/// adEvent的事件名
/// </summary>
public static class AdEventId
{
    public const string RewardSucccess = "RewardSucccess";
    public const string RewardFail = "RewardFail";
    public const string InterstialSuccess = "InterstialSuccess";
    public const string InterstitalFail = "InterstitalFail";
}

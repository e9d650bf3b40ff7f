/// <summary>
/// Holds fixed build version constants and returns a hard-coded channel id.
/// </summary>
public class BuildConfig
{
    public const string bundleVersion = "1.0.0";
    public const int bundleVersionCode = 1;

    public static string GetChannelId()
    {
        return "vivo";
    }
}

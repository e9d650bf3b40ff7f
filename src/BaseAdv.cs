/// <summary>
/// 广告接口，AdvManager通过它调用具体的广告SDK
/// </summary>
public interface BaseAdv
{
    /// <summary>
    /// Each ad format has a Load and a Show method. Banner also has HideBanner, and native has
    /// CleanNativeView to remove the view it shows.
    /// </summary>
    void Init();
    void LoadBanner();
    void ShowBanner();
    void HideBanner();
    void LoadInters();
    void ShowInters();
    void LoadVideo();
    void ShowVideo();
    void LoadNative();
    void ShowNative();
    void CleanNativeView();
}

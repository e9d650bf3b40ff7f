/*
 * Privacy consent dialog with three actions. Declining quits the app. Agreeing records consent in
 * the settings and writes them to storage. The third button opens the privacy page whose address
 * comes from the settings.
 */
using Game.View;
using Helper;
using UnityEngine;

public class PrivacyWindow : BaseWindow
{
    public PrivacyWindow()
    {
        selfType = WindowType.PrivacyWindow;
        scenesType = ScenesType.Tips;
        resident = false;
        resName = "PrivacyWindow/PrivacyWindow";
    }

    public override void Update(float deltaTime)
    {
        base.Update(deltaTime);

    }
    protected override void Awake()
    {
        base.Awake();
        ModuleManager.Instance.animationManager.OpenWindowAnimation(transform.FindChildByName("Body"));
    }

    protected override void OnAddListener()
    {
        base.OnAddListener();

    }

    protected override void OnDisable()
    {
        base.OnDisable();
    }

    protected override void OnEnable()
    {
        base.OnEnable();

    }

    protected override void OnRemoveListener()
    {
        base.OnRemoveListener();
    }

    protected override void RegisterUIEvent()
    {
        base.RegisterUIEvent();
        for (int i = 0; i < buttonList.Length; i++)
        {
            if (buttonList[i].name == "RefuseBtn")
            {
                // Refusing consent ends the app, so there is no path that closes this window
                // without agreeing.
                buttonList[i].onClick.AddListener(() =>
                {
                    Application.Quit();
                });
            }
            else if (buttonList[i].name == "AgreeBtn")
            {
                buttonList[i].onClick.AddListener(() =>
                {
                    // The window closes first, then isPrivacy is set to true and saved with
                    // WriteSettings so the agreement persists across launches.
                    ModuleManager.Instance.windowManager.CloseWindow(selfType);
                    Constants.settings.isPrivacy = true;
                    ModuleManager.Instance.settingsManager.WriteSettings();
                });
            }
            else if(buttonList[i].name == "PrivacyBtn")
            {
                buttonList[i].onClick.AddListener(() =>
                {
                    // The page address comes from Constants.settings.privacy rather than being
                    // fixed here.
                    Application.OpenURL(Constants.settings.privacy);
                });
            }
        }
    }
}

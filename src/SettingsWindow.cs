/*
 * Settings popup. On each enable, Init ties the shake and audio toggles to Constants.settings,
 * writes the settings whenever a toggle changes, and shows the stored values. The back button
 * closes the window and then calls ShowNative. The other two buttons open the privacy link or a
 * mail draft built from the settings.
 */
using Game.View;
using Helper;
using System;
using UnityEngine;
using UnityEngine.UI;

public class SettingsWindow : BaseWindow
{
    public SettingsWindow()
    {
        selfType = WindowType.SettingsWindow;
        scenesType = ScenesType.None;
        resident = false;
        resName = "SettingsWindow/SettingsWindow";
    }
    public override void Update(float deltaTime)
    {
        base.Update(deltaTime);
    }

    protected override void Awake()
    {
        base.Awake();
        // The open animation on the BG child starts from Awake, while Init runs from OnEnable.
        ModuleManager.Instance.animationManager.OpenWindowAnimation(TransformHelper.FindChildByName(transform, "BG"));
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
        Init();
    }

    protected override void OnRemoveListener()
    {
        base.OnRemoveListener();
    }

    void Init()
    {
        // Each toggle change stores the new flag and writes all settings at once.
        TransformHelper.FindChildByName(transform, "ShakeToggle").GetComponent<Toggle>().onValueChanged.AddListener((bool value) =>
        {
            Constants.settings.isShake = value;
            ModuleManager.Instance.settingsManager.WriteSettings();
        });
        TransformHelper.FindChildByName(transform, "AudioToggle").GetComponent<Toggle>().onValueChanged.AddListener((bool value) =>
        {
            Constants.settings.isAudio = value;
            ModuleManager.Instance.settingsManager.WriteSettings();
        });

        // Setting isOn after the listeners are added fires them only if the value changes, and
        // they then write back the value that was just read.
        TransformHelper.FindChildByName(transform, "ShakeToggle").GetComponent<Toggle>().isOn = Constants.settings.isShake;
        TransformHelper.FindChildByName(transform, "AudioToggle").GetComponent<Toggle>().isOn = Constants.settings.isAudio;
    }
    protected override void RegisterUIEvent()
    {
        base.RegisterUIEvent();
        for (int i = 0; i < buttonList.Length; i++)
        {
            // Buttons are matched by GameObject name. Suggestions and Privacy read their targets
            // from Constants.settings at click time.
            if (buttonList[i].name == "BackBtn")
            {
                buttonList[i].onClick.AddListener(() =>
                {
                    ModuleManager.Instance.windowManager.CloseWindow(selfType);
                    ModuleManager.Instance.advManager.ShowNative();

                });
            }
            else if (buttonList[i].name == "Suggestions")
            {
                buttonList[i].onClick.AddListener(() =>
                {
                    OpenEmail();
                });
            }
            else if (buttonList[i].name == "Privacy")
            {
                buttonList[i].onClick.AddListener(() =>
                {
                    Application.OpenURL(Constants.settings.privacy);
                });
            }
        }
    }

    public void OpenEmail()
    {
        // Builds a mailto link to the suggestions address with the product name as the subject.
        // AbsoluteUri gives the escaped form, so spaces in the name become %20 before the link
        // opens.
        Application.OpenURL(new Uri(string.Format("mailto:{0}?subject={1}", Constants.settings.suggestions, Application.productName)).AbsoluteUri);
    }
}

/*
 * Runs the home screen's first-use guide over the buttons it is given. Init leaves only the button
 * named "Spell" enabled and hooks its click; every other button is disabled. Clicking Spell sets
 * the index guide flag, saves guide state, closes this window and unhooks the click. When the
 * window is disabled, every stored button is enabled again. Init must run before the window is
 * disabled, because OnDisable walks the array that Init stores.
 */
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using Game.View;
using Helper;
using LitJson;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class IndexGuideWindow : BaseWindow
{
    /// <summary>
    /// The Spell button that Init hooked, kept so that OnClick can remove the same listener later.
    /// </summary>
    private Button spellButton;
    /// <summary>
    /// The array handed to Init, kept so that OnDisable can enable each button again.
    /// </summary>
    private Button[] buttons;
    public IndexGuideWindow() : base()
    {
        selfType = WindowType.IndexGuideWindow;
        scenesType = ScenesType.Tips;
        resident = false;
        resName = "GuideWindow/IndexGuideWindow";
    }

    public override void Update(float deltaTime)
    {
        base.Update(deltaTime);
    }
    protected override void Awake()
    {
        base.Awake();
    }

    protected override void OnAddListener()
    {
        base.OnAddListener();
       
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        foreach(Button button in buttons)
        {
            button.enabled = true;
        }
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
    }

    /// <summary>
    /// Buttons are matched by GameObject name, so only an object named exactly "Spell" stays
    /// enabled. A name such as "SpellBtn" is disabled like the rest.
    /// </summary>
    public  void Init(Button[] buttons)
    {
        this.buttons = buttons;
        for (int i = 0; i < buttons.Length; i++)
        {
            if (buttons[i].name == "Spell")
            {
                spellButton = buttons[i];
                buttons[i].enabled = true;
                // The listener goes on a button that belongs to the caller's window, so it
                // outlives this window and is removed in OnClick.
                buttons[i].onClick.AddListener(OnClick);
               
            }
            else
            {
                buttons[i].enabled = false;
            }

        }
    }

    private void OnClick()
    {
        Constants.guide.index = true;
        ModuleManager.Instance.guideManager.WriteGuide();
        ModuleManager.Instance.windowManager.CloseWindow(WindowType.IndexGuideWindow);
        // Without this removal, a later click on Spell would set the flag, save and close again
        // every time.
        spellButton.onClick.RemoveListener(OnClick);
    }
}

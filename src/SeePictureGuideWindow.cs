/*
 * Runs the picture mode's first-question guide. Init binds the window's "Item" button and sets the
 * label to the picture's RightAnswer. Clicking the item gives it the sprite of "RightImage" and
 * starts the picture window's Success coroutine. It then closes this guide, sets the seePicture
 * flag and saves guide state.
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

public class SeePictureGuideWindow : BaseWindow
{
    public SeePictureGuideWindow() : base()
    {
        selfType = WindowType.SeePictureGuideWindow;
        scenesType = ScenesType.None;
        resident = false;
        resName = "GuideWindow/SeePictureGuideWindow";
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

    public void Init(SeePicture seePicture, SeePictureWindow seePictureWindow)
    {
        GameObject gameObject = Helper.TransformHelper.FindChildByName(transform, "Item").gameObject;
        // The listener is added on each Init call, so Init should run once per opened instance.
        gameObject.GetComponent<Button>().onClick.AddListener(delegate ()
        {
            gameObject.GetComponent<Image>().sprite = Helper.TransformHelper.FindChildByName(transform, "RightImage").GetComponent<Image>().sprite;
            // The coroutine runs on ModuleManager, so closing this window just after does not stop
            // it.
            ModuleManager.Instance.StartCoroutine(seePictureWindow.Success());
            ModuleManager.Instance.windowManager.CloseWindow(selfType);
            Constants.guide.seePicture = true;
            ModuleManager.Instance.guideManager.WriteGuide();
        });
        Helper.TransformHelper.FindChildByName(transform, "Text").GetComponent<Text>().text = seePicture.RightAnswer;
    }

}

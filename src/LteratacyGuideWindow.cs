/*
 * Guides two modes. Init does for the picture mode what SeePictureGuideWindow does: the item takes
 * the "RightImage" sprite, Success starts and the seePicture flag is set. The literacy guide runs
 * in a fixed order, and each stage saves its own flag. OpenXie shows the word on "Xie" for five
 * seconds and then moves on to "Lian". Clicking the Lian item opens "Wan", and "Wan" closes the
 * whole window when the LiteratacyGuideWan event arrives.
 */
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using Game.View;
using Helper;
using LitJson;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class LteratacyGuideWindow : BaseWindow
{
    /// <summary>
    /// Stored by OpenXie and read by OpenLian, so OpenXie must be called first.
    /// </summary>
    LiteracyPractice literacyPractice;
    public LteratacyGuideWindow() : base()
    {
        selfType = WindowType.LteratacyGuideWindow;
        scenesType = ScenesType.None;
        resident = false;
        resName = "GuideWindow/LteratacyGuideWindow";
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

    /// <summary>
    /// Wan is only closed by the LiteratacyGuideWan event, so something outside this window must
    /// dispatch it.
    /// </summary>
    protected override void RegisterUIEvent()
    {
        base.RegisterUIEvent();
        ModuleManager.Instance.gameDataEvent.AddEventListener(EventId.LiteratacyGuideWan, CloseWan);
    }

    public void Init(SeePicture seePicture, SeePictureWindow seePictureWindow)
    {
        GameObject gameObject = Helper.TransformHelper.FindChildByName(transform, "Item").gameObject;
        gameObject.GetComponent<Button>().onClick.AddListener(delegate()
        {
            gameObject.GetComponent<Image>().sprite = Helper.TransformHelper.FindChildByName(transform, "RightImage").GetComponent<Image>().sprite;
            ModuleManager.Instance.StartCoroutine(seePictureWindow.Success());
            ModuleManager.Instance.windowManager.CloseWindow(selfType);
            Constants.guide.seePicture = true;
            ModuleManager.Instance.guideManager.WriteGuide();
        });
        // The label shows the picture's RightAnswer, the same as in SeePictureGuideWindow.
        Helper.TransformHelper.FindChildByName(transform, "Text").GetComponent<Text>().text = seePicture.RightAnswer;
    }

    public void OpenXie(LiteracyPractice literacyPractice)
    {
        this.literacyPractice = literacyPractice;
        Helper.TransformHelper.FindChildByName(transform, "Xie").gameObject.SetActive(true);
        Helper.TransformHelper.FindChildByName(Helper.TransformHelper.FindChildByName(transform, "Xie"), "Word").GetComponent<Text>().text = literacyPractice.Word;
        // The wait runs on ModuleManager, so it is not tied to this window.
        ModuleManager.Instance.StartCoroutine(CloseXie());
    }

    IEnumerator CloseXie()
    {
        // Five seconds after OpenXie, the Xie panel is hidden and the top progress moves one step.
        yield return new WaitForSeconds(5);
        Helper.TransformHelper.FindChildByName(transform, "Xie").gameObject.SetActive(false);
        Singleton<LiteratacyTopButtonManager>.Instance.NextProgress();
        OpenLian();
        // The Xie flag is saved only after the delay. If the window goes away during those five
        // seconds, the flag is not saved before then.
        Constants.guide.literatacyXie = true;
        ModuleManager.Instance.guideManager.WriteGuide();
    }

    void OpenLian()
    {
        Helper.TransformHelper.FindChildByName(transform, "Lian").gameObject.SetActive(true);
        // The Lian item is found as the child named "item" inside "Lian".
        GameObject gameObject= Helper.TransformHelper.FindChildByName(Helper.TransformHelper.FindChildByName(transform, "Lian"), "item").gameObject;
        Helper.TransformHelper.FindChildByName(gameObject.transform, "Text").GetComponent<Text>().text = literacyPractice.Word;
        // Clicking the item moves the top progress one more step, then closes Lian and opens Wan.
        gameObject.GetComponent<Button>().onClick.AddListener(delegate ()
        {
            Singleton<LiteratacyTopButtonManager>.Instance.NextProgress();
            CloseLian();
            OpenWan();
        }
        );
    }

    void CloseLian()
    {
        Helper.TransformHelper.FindChildByName(transform, "Lian").gameObject.SetActive(false);
        // Each stage sets and saves its own flag, so a finished stage is recorded even if a later
        // one is not reached.
        Constants.guide.literatacyLian = true;
        ModuleManager.Instance.guideManager.WriteGuide();
    }

    void OpenWan()
    {
        Helper.TransformHelper.FindChildByName(transform, "Wan").gameObject.SetActive(true);
    }

    /// <summary>
    /// The event string is ignored. Receiving the event is enough to end the guide.
    /// </summary>
    void CloseWan(string str)
    {
        Helper.TransformHelper.FindChildByName(transform, "Wan").gameObject.SetActive(false);
        Constants.guide.literatacyWan = true;
        ModuleManager.Instance.guideManager.WriteGuide();
        ModuleManager.Instance.windowManager.CloseWindow(selfType);
    }
}

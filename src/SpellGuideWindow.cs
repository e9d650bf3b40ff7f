/*
 * Steps through a three-stage spell guide inside a transform given by the caller, driven only by
 * SpellGuide events. Init shows the left guide image, the "SpellGuideWindow" overlay and the guide
 * text, then registers four handlers on one event. On each event, AddCount raises count and each
 * stage handler acts only at its own value. At 1 the left image gives way to the right one. At 2
 * the circle and tip text appear and the overlay stops blocking touches. At 3 the guide is hidden
 * and the spell flag is saved.
 */
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using Game.View;
using Helper;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

public class SpellGuideWindow : Singleton<SpellGuideWindow>
{
    Transform transform;
    /// <summary>
    /// The step counter lives on the singleton and is never reset here, so the steps carry on
    /// across Init calls.
    /// </summary>
    int count = 0;
    public void Init(Transform transform)
    {
        this.transform = transform;
        Helper.TransformHelper.FindChildByName(transform, "GuideImageLeft").gameObject.SetActive(true);
        Helper.TransformHelper.FindChildByName(transform, "SpellGuideWindow").gameObject.SetActive(true);
        Helper.TransformHelper.FindChildByName(transform, "GuideBGText").gameObject.SetActive(true);
        // AddCount is registered before the three stage handlers, so they compare count after it
        // has been raised for the same event.
        ModuleManager.Instance.gameDataEvent.AddEventListener(EventId.SpellGuide, AddCount);
        ModuleManager.Instance.gameDataEvent.AddEventListener(EventId.SpellGuide, GuideImageLeftFinish);
        ModuleManager.Instance.gameDataEvent.AddEventListener(EventId.SpellGuide, GuideImageRightFinish);
        ModuleManager.Instance.gameDataEvent.AddEventListener(EventId.SpellGuide, Tips);
    }

    void AddCount(string str)
    {
       count++;
    }

    void GuideImageLeftFinish(string str)
    {
        if(count==1)
        {
            Helper.TransformHelper.FindChildByName(transform, "GuideImageLeft").gameObject.SetActive(false);
            Helper.TransformHelper.FindChildByName(transform, "GuideImageRight").gameObject.SetActive(true);
        }
    }

    void GuideImageRightFinish(string str)
    {
        if (count == 2)
        {
            Helper.TransformHelper.FindChildByName(transform, "GuideImageRight").gameObject.SetActive(false);
            Helper.TransformHelper.FindChildByName(transform, "GuideBGText").gameObject.SetActive(false);
            Helper.TransformHelper.FindChildByName(transform, "Circle").gameObject.SetActive(true);
            Helper.TransformHelper.FindChildByName(transform, "TipsBGText").gameObject.SetActive(true);
            // With raycastTarget off, the overlay stays visible but taps pass through it to the UI
            // beneath.
            Helper.TransformHelper.FindChildByName(transform, "SpellGuideWindow").GetComponent<Image>().raycastTarget = false;
        }
    }

    void Tips(string str)
    {
        if (count == 3)
        {
            // The "Guide" and "SpellGuideWindow" children are hidden, but the four handlers stay
            // registered, and count keeps rising on any later events.
            Helper.TransformHelper.FindChildByName(transform, "Guide").gameObject.SetActive(false);
            Helper.TransformHelper.FindChildByName(transform, "SpellGuideWindow").gameObject.SetActive(false);
            Constants.guide.spell = true;
            ModuleManager.Instance.guideManager.WriteGuide();
        }
    }

}

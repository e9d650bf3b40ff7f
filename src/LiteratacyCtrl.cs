/*
 * Coordinates four panel controllers: RenCtrl, XieCtrl, LianCtrl and WanCtrl. Init gives each one
 * the child of the same name under the given transform, plus the same index and list. Each Open
 * method opens one panel and closes the other three, so only one is active at a time. Init must
 * run first, because OpenXie reads the stored entry.
 */
using System.Collections.Generic;
using UnityEngine;

public class LiteratacyCtrl : Singleton<LiteratacyCtrl>
{
    LiteracyPractice literacyPractice;

    public void Init(Transform transform, int index, List<LiteracyPractice> list)
    {
        Singleton<RenCtrl>.Instance.Init(Helper.TransformHelper.FindChildByName(transform, "Ren"), index, list);
        Singleton<XieCtrl>.Instance.Init(Helper.TransformHelper.FindChildByName(transform, "Xie"), index, list);
        Singleton<LianCtrl>.Instance.Init(Helper.TransformHelper.FindChildByName(transform, "Lian"), index, list);
        Singleton<WanCtrl>.Instance.Init(Helper.TransformHelper.FindChildByName(transform, "Wan"), index, list);
        // Keeps the current entry for the guide window that OpenXie may open.
        literacyPractice = list[index];
    }

    public void OpenRen()
    {
        Singleton<RenCtrl>.Instance.Open();
        Singleton<XieCtrl>.Instance.Close();
        Singleton<LianCtrl>.Instance.Close();
        Singleton<WanCtrl>.Instance.Close();
    }
    public void OpenXie()
    {
        Singleton<RenCtrl>.Instance.Close();
        Singleton<XieCtrl>.Instance.Open();
        Singleton<LianCtrl>.Instance.Close();
        Singleton<WanCtrl>.Instance.Close();

        // The guide opens on each OpenXie call while Constants.guide.literatacyXie is false. Once
        // that flag is true, the guide no longer opens.
        if (Constants.guide.literatacyXie == false)
        {
            ((LteratacyGuideWindow)MonoSingleton<ModuleManager>.Instance.windowManager.OpenWindow(WindowType.LteratacyGuideWindow)).OpenXie(literacyPractice);
        }

    }
    public void OpenLian()
    {
        Singleton<RenCtrl>.Instance.Close();
        Singleton<XieCtrl>.Instance.Close();
        Singleton<LianCtrl>.Instance.Open();
        Singleton<WanCtrl>.Instance.Close();

    }
    public void OpenWan()
    {
        Singleton<RenCtrl>.Instance.Close();
        Singleton<XieCtrl>.Instance.Close();
        Singleton<LianCtrl>.Instance.Close();
        Singleton<WanCtrl>.Instance.Open();
    }


}

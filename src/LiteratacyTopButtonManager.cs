using Helper;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Builds the four stage tabs and keeps currentProgress equal to the selected tab's index, from 0
/// to 3.
/// </summary>
public class LiteratacyTopButtonManager : Singleton<LiteratacyTopButtonManager>
{
    private Transform TopSellectContainer;
    private GameObject go;
    private Transform transform;
    private List<LiteratacyTopButton> listButtons = new List<LiteratacyTopButton>();
    /// <summary>
    /// Other controllers read this value: RenCtrl auto-advances only at 0, and WanCtrl and the tips
    /// popup act only at 3.
    /// </summary>
    public int currentProgress { get; set; }
    private LiteracyWindow LiteracyWindow;

    public void Init(Transform transform)
    {
        this.transform = transform;
        InitUI();
    }

    private void InitUI()
    {
        this.TopSellectContainer = transform;
        this.go = transform.FindChildByName("Item").gameObject;
        // The literacy window must already be open, because the tab handlers call into it.
        this.LiteracyWindow = (LiteracyWindow)ModuleManager.Instance.windowManager.GetWindow(WindowType.LiteracyWindow);
        CreateItem();
    }

    private void CreateItem()
    {
        listButtons.Clear();
        // Returns earlier pooled tab scripts before new ones are made for this window.
        ModuleManager.Instance.componentsScriptsPoolManager.CollectObjectByKey("LiteracyTopButton");
        // Tabs are created in stage order, so list position equals stage number.
        for (var i = 0; i < 4; i++)
        {
            GameObject newGo = Object.Instantiate(go);
            newGo.gameObject.SetActive(true);
            newGo.transform.SetParent(TopSellectContainer, false);
            LiteratacyTopButton LiteratacyTopButton = (LiteratacyTopButton)ModuleManager.Instance.componentsScriptsPoolManager.CreateScripts<LiteratacyTopButton>("LiteracyTopButton");
            listButtons.Add(LiteratacyTopButton);
            if (i == 0)
            {
                // The tab labels are the single characters for recognise, write, practise and
                // play.
                LiteratacyTopButton.Init(newGo.transform, "认");
                newGo.gameObject.name = "Ren";
                LiteratacyTopButton.AddListener(() =>
                {
                    // Selection runs first so currentProgress is updated before the stage opens.
                    SellectButton(LiteratacyTopButton);
                    Singleton<LiteratacyCtrl>.Instance.OpenRen();

                    LiteracyWindow.JumpBtnActive(true);
                    LiteracyWindow.TipsBtnActive(false);
                    LiteracyWindow.HeleBtnActive(false);
                });
            }
            else if (i == 1)
            {
                LiteratacyTopButton.Init(newGo.transform, "写");
                newGo.gameObject.name = "Xie";
                LiteratacyTopButton.AddListener(() =>
                {
                    SellectButton(LiteratacyTopButton);
                    Singleton<LiteratacyCtrl>.Instance.OpenXie();

                    LiteracyWindow.JumpBtnActive(true);
                    LiteracyWindow.TipsBtnActive(false);
                    LiteracyWindow.HeleBtnActive(false);
                });
            }
            else if (i == 2)
            {
                LiteratacyTopButton.Init(newGo.transform, "练");
                newGo.gameObject.name = "Lian";
                LiteratacyTopButton.AddListener(() =>
                {
                    SellectButton(LiteratacyTopButton);
                    Singleton<LiteratacyCtrl>.Instance.OpenLian();
                    
                    LiteracyWindow.JumpBtnActive(true);
                    LiteracyWindow.TipsBtnActive(true);
                    LiteracyWindow.HeleBtnActive(true);
                });
            }
            else if (i == 3)
            {
                LiteratacyTopButton.Init(newGo.transform, "玩");
                newGo.gameObject.name = "Wan";
                LiteratacyTopButton.AddListener(() =>
                {
                    SellectButton(LiteratacyTopButton);
                    Singleton<LiteratacyCtrl>.Instance.OpenWan();

                    // Skip is hidden at the final stage; finishing the puzzle ends the level.
                    LiteracyWindow.JumpBtnActive(false);
                    LiteracyWindow.TipsBtnActive(true);
                    LiteracyWindow.HeleBtnActive(false);
                });
            }
        }

        // A new window always starts at stage 0, recognition.
        SellectButton(listButtons[0]);
        Singleton<LiteratacyCtrl>.Instance.OpenRen();
    }

    /// <summary>
    /// Select first moves currentProgress to the next stage, so the branches below test the new
    /// value: from 0 it opens Xie at 1.
    /// </summary>
    public void NextProgress()
    {
        // Calling this at stage 3 would index 4 in a list of four tabs and throw.
        SellectButton(listButtons[currentProgress + 1]);
        if (currentProgress == 0)
        {
            Singleton<LiteratacyCtrl>.Instance.OpenRen();

            LiteracyWindow.JumpBtnActive(true);
            LiteracyWindow.TipsBtnActive(false);
            LiteracyWindow.HeleBtnActive(false);
        }
        else if (currentProgress == 1)
        {
            Singleton<LiteratacyCtrl>.Instance.OpenXie();

            LiteracyWindow.JumpBtnActive(true);
            LiteracyWindow.TipsBtnActive(false);
            LiteracyWindow.HeleBtnActive(false);
        }
        else if (currentProgress == 2)
        {
            Singleton<LiteratacyCtrl>.Instance.OpenLian();

            LiteracyWindow.JumpBtnActive(true);
            LiteracyWindow.TipsBtnActive(true);
            LiteracyWindow.HeleBtnActive(true);
        }
        else if (currentProgress == 3)
        {
            Singleton<LiteratacyCtrl>.Instance.OpenWan();

            LiteracyWindow.JumpBtnActive(false);
            LiteracyWindow.TipsBtnActive(true);
            LiteracyWindow.HeleBtnActive(false);
        }
    }

    private void SellectButton(LiteratacyTopButton LiteratacyTopButton)
    {
        // Exactly one tab ends up selected, and currentProgress follows it.
        for(int i = 0; i < listButtons.Count;i++)
        {
            if(listButtons[i] == LiteratacyTopButton)
            {
                listButtons[i].Select();
                currentProgress = i;
                continue;
            }
            else
            {
                listButtons[i].UnSelect();
            }
        }
    }
}

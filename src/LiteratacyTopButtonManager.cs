/*
 * Builds and drives the four tabs across the top of LiteracyWindow and tracks which one is active.
 * Init clones the "Item" template four times under the given container and labels each clone. Each
 * clone is bound to a LiteratacyCtrl Open call and a fixed show/hide pattern for the window's
 * Jump, Tips and Help buttons. RenCtrl, WanCtrl and LiteratacyTipsWindow read currentProgress to
 * know which stage is showing, and NextProgress moves it forward one step. LiteracyWindow must
 * already be open when Init runs, because InitUI looks it up.
 */
using Helper;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class LiteratacyTopButtonManager : Singleton<LiteratacyTopButtonManager>
{
    private Transform topSelectContainer;
    private GameObject go;
    private Transform transform;
    private List<LiteratacyTopButton> listButtons = new List<LiteratacyTopButton>();
    /// <summary>
    /// Holds the index (0 to 3) of the selected tab in listButtons; only SelectButton writes it.
    /// </summary>
    public int currentProgress { get; set; }
    private LiteracyWindow literacyWindow;

    public void Init(Transform transform)
    {
        this.transform = transform;
        InitUI();
    }

    private void InitUI()
    {
        this.topSelectContainer = transform;
        this.go = transform.FindChildByName("Item").gameObject;
        this.literacyWindow = (LiteracyWindow)ModuleManager.Instance.windowManager.GetWindow(WindowType.LiteracyWindow);
        CreateItem();
    }

    /// <summary>
    /// Empties listButtons and calls CollectObjectByKey for "LiteracyTopButton" before creating new
    /// scripts, so the list holds only the four buttons built here.
    /// </summary>
    private void CreateItem()
    {
        listButtons.Clear();
        ModuleManager.Instance.componentsScriptsPoolManager.CollectObjectByKey("LiteracyTopButton");
        // Tab i drives stage i: 0 calls OpenRen, 1 OpenXie, 2 OpenLian and 3 OpenWan. Jump is
        // shown on tabs 0 to 2, Tips on tabs 2 and 3, and Help only on tab 2.
        for (var i = 0; i < 4; i++)
        {
            // Activates each clone explicitly, so the template itself can stay inactive. SetParent
            // with false keeps the clone's local position, rotation and scale under the container.
            GameObject newGo = Object.Instantiate(go);
            newGo.gameObject.SetActive(true);
            newGo.transform.SetParent(topSelectContainer, false);
            LiteratacyTopButton literatacyTopButton = ModuleManager.Instance.componentsScriptsPoolManager.CreateScripts<LiteratacyTopButton>("LiteracyTopButton");
            listButtons.Add(literatacyTopButton);
            if (i == 0)
            {
                literatacyTopButton.Init(newGo.transform, "认");
                newGo.gameObject.name = "Ren";
                literatacyTopButton.AddListener(() =>
                {
                    SelectButton(literatacyTopButton);
                    Singleton<LiteratacyCtrl>.Instance.OpenRen();

                    literacyWindow.JumpBtnActive(true);
                    literacyWindow.TipsBtnActive(false);
                    literacyWindow.HelpBtnActive(false);
                });
            }
            else if (i == 1)
            {
                literatacyTopButton.Init(newGo.transform, "写");
                newGo.gameObject.name = "Xie";
                literatacyTopButton.AddListener(() =>
                {
                    SelectButton(literatacyTopButton);
                    Singleton<LiteratacyCtrl>.Instance.OpenXie();

                    literacyWindow.JumpBtnActive(true);
                    literacyWindow.TipsBtnActive(false);
                    literacyWindow.HelpBtnActive(false);
                });
            }
            else if (i == 2)
            {
                literatacyTopButton.Init(newGo.transform, "练");
                newGo.gameObject.name = "Lian";
                literatacyTopButton.AddListener(() =>
                {
                    SelectButton(literatacyTopButton);
                    Singleton<LiteratacyCtrl>.Instance.OpenLian();
                    
                    literacyWindow.JumpBtnActive(true);
                    literacyWindow.TipsBtnActive(true);
                    literacyWindow.HelpBtnActive(true);
                });
            }
            else if (i == 3)
            {
                literatacyTopButton.Init(newGo.transform, "玩");
                newGo.gameObject.name = "Wan";
                literatacyTopButton.AddListener(() =>
                {
                    SelectButton(literatacyTopButton);
                    Singleton<LiteratacyCtrl>.Instance.OpenWan();

                    literacyWindow.JumpBtnActive(false);
                    literacyWindow.TipsBtnActive(true);
                    literacyWindow.HelpBtnActive(false);
                });
            }
        }

        // Starts on the first tab. This path calls OpenRen directly and leaves the Jump, Tips and
        // Help buttons as they are.
        SelectButton(listButtons[0]);
        Singleton<LiteratacyCtrl>.Instance.OpenRen();
    }

    /// <summary>
    /// Moves to the tab after currentProgress; currentProgress must be below 3, or listButtons[4]
    /// is out of range. SelectButton updates currentProgress first, so the branches test the new
    /// index. From tab 0, it selects tab 1 and runs OpenXie with Jump shown and Tips and Help
    /// hidden.
    /// </summary>
    public void NextProgress()
    {
        SelectButton(listButtons[currentProgress + 1]);
        if (currentProgress == 0)
        {
            Singleton<LiteratacyCtrl>.Instance.OpenRen();

            literacyWindow.JumpBtnActive(true);
            literacyWindow.TipsBtnActive(false);
            literacyWindow.HelpBtnActive(false);
        }
        else if (currentProgress == 1)
        {
            Singleton<LiteratacyCtrl>.Instance.OpenXie();

            literacyWindow.JumpBtnActive(true);
            literacyWindow.TipsBtnActive(false);
            literacyWindow.HelpBtnActive(false);
        }
        else if (currentProgress == 2)
        {
            Singleton<LiteratacyCtrl>.Instance.OpenLian();

            literacyWindow.JumpBtnActive(true);
            literacyWindow.TipsBtnActive(true);
            literacyWindow.HelpBtnActive(true);
        }
        else if (currentProgress == 3)
        {
            Singleton<LiteratacyCtrl>.Instance.OpenWan();

            literacyWindow.JumpBtnActive(false);
            literacyWindow.TipsBtnActive(true);
            literacyWindow.HelpBtnActive(false);
        }
    }

    /// <summary>
    /// Compares by reference. The matching button is selected and its index stored in
    /// currentProgress, and every other button is unselected. A button not in the list leaves every
    /// tab unselected and currentProgress unchanged.
    /// </summary>
    private void SelectButton(LiteratacyTopButton literatacyTopButton)
    {
        for(int i = 0; i < listButtons.Count;i++)
        {
            if(listButtons[i] == literatacyTopButton)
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

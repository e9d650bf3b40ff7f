/*
 * Runs one level of the picture quiz. Init stores the level list and index, builds the picture and
 * the answer buttons, and then charges stamina. Clicking an answer starts the Success or Fail
 * coroutine on ModuleManager after a half-second wait. The tip and jump buttons spend counters in
 * Constants.gameData, save them, and dispatch the gameData event that UpdateUI listens to. A jump
 * records progress through Save, then reopens this window type at the next index with the same
 * list.
 */
using System.Collections;
using System.Collections.Generic;
using Game.View;
using Helper;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One picture-guessing level: shows the image, four answer buttons, and hint/skip items; each
/// opening charges stamina through DeletePower.
/// </summary>
public class SeePictureWindow : BaseWindow
{
    /// <summary>
    /// The current level, taken by Init from list[index]; the handlers and coroutines all read it,
    /// so none of them work before Init.
    /// </summary>
    SeePicture seePicture;
    /// <summary>
    /// Zero-based position in list. UpdateUI shows it plus one, and Save compares it plus one
    /// against the stored breakthrough count.
    /// </summary>
    int index;
    List<SeePicture> list;
    /// <summary>
    /// One half-second delay object shared by both Success and Fail.
    /// </summary>
    WaitForSeconds wait = new WaitForSeconds(0.5f);
    public SeePictureWindow()
    {
        selfType = WindowType.SeePictureWindow;
        scenesType = ScenesType.None;
        resident = false;
        resName = "SeePictureWindow/SeePictureWindow";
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
        // Pairs with the AddEventListener in InitAnswerText, so UpdateUI does not stay subscribed
        // to gameData after the window is disabled.
        ModuleManager.Instance.gameDataEvent.RemoveEventListener(EventId.gameData, UpdateUI);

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
        // Buttons are matched by GameObject name; any other name gets no handler here.
        for (int i = 0; i < buttonList.Length; i++)
        {
            if (buttonList[i].name == "BackBtn")
            {
                buttonList[i].onClick.AddListener(() =>
                {
                    // Order: the index window opens, this one closes, and then
                    // SeePictureIndexLeftButton is dispatched.
                    ModuleManager.Instance.windowManager.OpenWindow(WindowType.GameDataIndexWindow);
                    ModuleManager.Instance.windowManager.CloseWindow(selfType);
                    ModuleManager.Instance.gameDataEvent.Dispatch(EventId.SeePictureIndexLeftButton);
                });
            }
            else if (buttonList[i].name == "TipsBtn")
            {
                buttonList[i].onClick.AddListener(() =>
                {
                    // A tip is spent only when at least one is held. The count drops by one and is
                    // saved, and the gameData dispatch refreshes TipsText before the tips window
                    // opens for this level.
                    if (Constants.gameData.tips > 0)
                    {

                        Dictionary<string, string> parameters = new Dictionary<string, string>();//属性参数的集合
                        parameters.Add("props", "Tips");
                        parameters.Add("module", "SeePicture");
                        ModuleManager.Instance.uploadEventManager.UploadEvent("props_click", parameters);

                        Constants.gameData.tips -= 1;
                        ModuleManager.Instance.iOManager.SaveGameData();
                        ModuleManager.Instance.gameDataEvent.Dispatch(EventId.gameData);
                        ((SeePictureTipsWindow)ModuleManager.Instance.windowManager.OpenWindow(WindowType.SeePictureTipsWindow)).Init(seePicture);
                    }
                    else
                    {
                        ModuleManager.Instance.windowManager.OpenWindow(WindowType.TipsNotEnoughWindow);
                    }
                });
            }
            else if (buttonList[i].name == "JumpBtn")
            {
                buttonList[i].onClick.AddListener(() =>
                {
                    if (Constants.gameData.jumps > 0)
                    {
                        Dictionary<string, string> parameters = new Dictionary<string, string>();//属性参数的集合
                        parameters.Add("props", "Jump");
                        parameters.Add("module", "SeePicture");
                        ModuleManager.Instance.uploadEventManager.UploadEvent("props_click", parameters);

                        // Spends one jump and saves it. Save then moves this level type's
                        // breakthrough count forward if this level is the furthest one reached.
                        Constants.gameData.jumps -= 1;
                        ModuleManager.Instance.iOManager.SaveGameData();
                        Save();
                        // The window closes and the same type reopens; the new Init for index + 1
                        // charges stamina again through DeletePower.
                        ModuleManager.Instance.windowManager.CloseWindow(selfType);

                        ((SeePictureWindow)ModuleManager.Instance.windowManager.OpenWindow(WindowType.SeePictureWindow)).Init(index + 1, list);
                    }
                    else
                    {
                        ModuleManager.Instance.windowManager.OpenWindow(WindowType.JumpNotEnoughWindow);
                    }
                });
            }
        }
    }

    /// <summary>
    /// Raises the breakthrough count for the level's Type (1, 2 or 3) only when index + 1 has
    /// reached that count, so replaying an older level leaves progress unchanged. Example: count 4
    /// and index 3 give 4 &gt;= 4, so the count becomes 5; index 1 gives 2 &lt; 4, so nothing
    /// changes. Any other Type changes nothing, but gameData is still dispatched.
    /// </summary>
    void Save()
    {
        if (seePicture.Type == 1)
        {
            if (index + 1 >= Constants.gameData.SeePictureType1BreakThroughCount)
            {
                Constants.gameData.SeePictureType1BreakThroughCount++;
                ModuleManager.Instance.iOManager.SaveGameData();
            }
        }
        else if (seePicture.Type == 2)
        {
            if (index + 1 >= Constants.gameData.SeePictureType2BreakThroughCount)
            {
                Constants.gameData.SeePictureType2BreakThroughCount++;
                ModuleManager.Instance.iOManager.SaveGameData();
            }
        }
        else if (seePicture.Type == 3)
        {
            if (index + 1 >= Constants.gameData.SeePictureType3BreakThroughCount)
            {
                Constants.gameData.SeePictureType3BreakThroughCount++;
                ModuleManager.Instance.iOManager.SaveGameData();
            }
        }
        ModuleManager.Instance.gameDataEvent.Dispatch(EventId.gameData);
    }

    private void UpdateUI(string str)
    {
        // Runs on every gameData dispatch and shows the level number (index + 1) and the current
        // tips and jumps counts.
        TransformHelper.FindChildByName(transform, "TittleText").GetComponent<Text>().text = string.Format("第{0}关", index + 1);
        TransformHelper.FindChildByName(transform, "TipsText").GetComponent<Text>().text = Constants.gameData.tips.ToString();
        TransformHelper.FindChildByName(transform, "JumpText").GetComponent<Text>().text = Constants.gameData.jumps.ToString();
    }

    void InitAnswerText()
    {
        string fileName = seePicture.FileName;
        // Keeps only the part before the first dot, so "a.png" loads sprite "a"; a name with no
        // dot is used whole.
        fileName = fileName.Split(new char[] { '.' })[0];

        TransformHelper.FindChildByName(transform, "ContentImage").GetComponent<Image>().sprite = ModuleManager.Instance.resManager.LoadSeePicture(fileName);

        // Item is a template. Each clone is activated and parented under AnswerContent, and false
        // keeps the clone's local layout instead of its world position.
        GameObject itemModel = TransformHelper.FindChildByName(transform, "Item").gameObject;
        Transform answerContent = TransformHelper.FindChildByName(transform, "AnswerContent");

        // i runs from 1 to 4, giving ziduan1 through ziduan4 in order.
        for (int i = 1; i < 5; i++)
        {
            GameObject item = Object.Instantiate<GameObject>(itemModel);
            item.SetActive(true);
            item.transform.SetParent(answerContent, false);
            if (i == 1)
            {
                TransformHelper.FindChildByName(item.transform, "Text").GetComponent<Text>().text = seePicture.ziduan1;
            }
            else if (i == 2)
            {
                TransformHelper.FindChildByName(item.transform, "Text").GetComponent<Text>().text = seePicture.ziduan2;
            }
            else if (i == 3)
            {
                TransformHelper.FindChildByName(item.transform, "Text").GetComponent<Text>().text = seePicture.ziduan3;
            }
            else if (i == 4)
            {
                TransformHelper.FindChildByName(item.transform, "Text").GetComponent<Text>().text = seePicture.ziduan4;
            }
            // item is declared inside the loop, so each handler checks its own button. The text it
            // shows must equal RightAnswer exactly: a match takes RightImage's sprite and starts
            // Success, anything else takes ErrorImage's sprite and starts Fail.
            item.GetComponent<Button>().onClick.AddListener(() =>
            {
                if (string.Equals(TransformHelper.FindChildByName(item.transform, "Text").GetComponent<Text>().text, seePicture.RightAnswer))
                {
                    item.GetComponent<Image>().sprite = TransformHelper.FindChildByName(transform, "RightImage").GetComponent<Image>().sprite;
                    ModuleManager.Instance.StartCoroutine(Success());

                }
                else
                {
                    item.GetComponent<Image>().sprite = TransformHelper.FindChildByName(transform, "ErrorImage").GetComponent<Image>().sprite;
                    ModuleManager.Instance.StartCoroutine(Fail());

                }
            });
            // On every level except index 0, each clone has a one-in-two chance of moving to the
            // front, which shuffles the answers; the first level keeps ziduan1–4 in order.
            if (index != 0 && Random.Range(0, 2) == 0)
            {
                item.transform.SetSiblingIndex(0);
            }
        }
        // The guide opens only while the seePicture guide flag is false, and it receives this
        // level and this window.
        if (Constants.guide.seePicture == false)
        {
            ((SeePictureGuideWindow)ModuleManager.Instance.windowManager.OpenWindow(WindowType.SeePictureGuideWindow)).Init(seePicture, this);
        }
        // Subscribing and then dispatching right away fills the title, tips and jumps texts as
        // soon as the level is built.
        ModuleManager.Instance.gameDataEvent.AddEventListener(EventId.gameData, UpdateUI);
        ModuleManager.Instance.gameDataEvent.Dispatch(EventId.gameData);
    }
    public IEnumerator Success()
    {
        // Waits half a second first, so the right-answer sprite stays visible before this window
        // closes and the success window opens with the level and index.
        yield return wait;

        ModuleManager.Instance.windowManager.CloseWindow(WindowType.SeePictureWindow);

        ((SeePictureSuccesssWindow)ModuleManager.Instance.windowManager.OpenWindow(WindowType.SeePictureSuccesssWindow)).Init(seePicture, index);
    }

    IEnumerator Fail()
    {
        // Vibrates at once, then waits before opening the fail window; this window is not closed.
        ModuleManager.Instance.unity2AndroidManager.Shake();

        yield return wait;
        ((SeePictureFailWindow)ModuleManager.Instance.windowManager.OpenWindow(WindowType.SeePictureFailWindow)).Init(seePicture);
    }

    /// <summary>
    /// Charges the see-picture stamina cost of the breakthrough list; the check only requires power
    /// above zero, so power can end up below zero when the cost is greater.
    /// </summary>
    public void DeletePower()
    {
        if (Constants.gameData.power > 0)
        {
            // The cost is read from the breakthrough entry at the integer value of
            // CrossType.SeePicture. When power is zero or below, the charge, the save and the
            // dispatch are all skipped.
            Constants.gameData.power -= Constants.GameBreakthroughList.GameBreakthrough[(int)CrossType.SeePicture].DepletePower;

            ModuleManager.Instance.iOManager.SaveGameData();
            ModuleManager.Instance.gameDataEvent.Dispatch(EventId.gameData);
        }
    }

    /// <summary>
    /// Sets list, seePicture and index before InitAnswerText and UpdateUI read them. index must lie
    /// between 0 and list.Count − 1, or the list lookup throws.
    /// </summary>
    public void Init(int index, List<SeePicture> list)
    {
        this.list = list;
        seePicture = list[index];
        this.index = index;
        // There is no level after the last one, so the jump button is hidden there.
        TransformHelper.FindChildByName(transform, "JumpBtn").gameObject.SetActive(index < list.Count - 1);
        InitAnswerText();
        DeletePower();
    }
}

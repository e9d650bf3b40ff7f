/*
 * Runs one level of the spelling game. Init loads the level's entry from
 * Constants.StrongestSpelList, may charge power and spawns two or three picture pieces into
 * ZigenContent for dragging into writtenBG. It also subscribes UpdateUI to gameData, which
 * OnDisable removes again. EnterBtn lets SpellRules judge the result and swaps this window for the
 * success or fail window. TipsBtn and JumpBtn each spend one item, save, and redraw the counters;
 * a jump also raises saved progress through Save and reopens SpellWindow for the next level.
 */
using DG.Tweening;
using Game.Module;
using Game.View;
using LitJson;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 拼字Window
/// </summary>
public class SpellWindow : BaseWindow
{
    /// <summary>
    /// 作答区
    /// </summary>
    public Transform writtenBG
    {
        get
        {
            // Looked up by name on every read; ZigenCtrl caches it as the parent for dragged
            // pieces.
            return Helper.TransformHelper.FindChildByName(transform, "writtenBG");
        }
    }
    /// <summary>
    /// 拼字结构体
    /// </summary>
    private StrongestSpelling currentStrongSpelling;
    /// <summary>
    /// Zero-based level number: it picks the entry in StrongestSpelling and is shown as index + 1
    /// in the title.
    /// </summary>
    private int index;
    /// <summary>
    /// Set by Init; while false, DeletePower returns without charging power.
    /// </summary>
    private bool isDeletePower;
    public SpellWindow() : base()
    {
        selfType = WindowType.SpellWindow;

        scenesType = ScenesType.None;

        resident = false;

        resName = "SpellWindow/SpellWindow";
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
        // Pairs with the AddEventListener at the end of Init, so a disabled window stops rewriting
        // its texts.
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
        for (int i = 0; i < buttonList.Length; i++)
        {
            if (buttonList[i].name == "BackBtn")
            {
                buttonList[i].onClick.AddListener(() =>
                {
                    // The level list is opened and told which game to list before this window
                    // closes.
                    GameDataIndexWindow gameDataIndex = (GameDataIndexWindow)ModuleManager.Instance.windowManager.OpenWindow(WindowType.GameDataIndexWindow);
                    gameDataIndex.Init("最强拼字");
                    ModuleManager.Instance.windowManager.CloseWindow(WindowType.SpellWindow);
                });
            }
            else if (buttonList[i].name == "EnterBtn")
            {
                buttonList[i].onClick.AddListener(() =>
                {
                    //玩家操作是否正确
                    Singleton<SpellRules>.Instance.Init(transform, currentStrongSpelling);
                    // SpellRules is a shared singleton, so it is re-initialised with this window's
                    // transform and the current entry before each check.
                    if (Singleton<SpellRules>.Instance.IsRight())
                    {
                        SpellSuccessWindow spellSuccess = (SpellSuccessWindow)ModuleManager.Instance.windowManager.OpenWindow(WindowType.SpellSuccessWindow);
                        spellSuccess.Init(currentStrongSpelling, index);
                        ModuleManager.Instance.windowManager.CloseWindow(selfType);

                    }
                    else
                    {
                        // SpellFailWindow.Init takes the index first and the entry second, the
                        // reverse of SpellSuccessWindow.Init.
                        SpellFailWindow spellFail = (SpellFailWindow)ModuleManager.Instance.windowManager.OpenWindow(WindowType.SpellFailWindow);
                        spellFail.Init(index, currentStrongSpelling);
                        ModuleManager.Instance.windowManager.CloseWindow(selfType);
                    }
                });
            }
            else if (buttonList[i].name == "TipsBtn")
            {
                buttonList[i].onClick.AddListener(() =>
                {
                    // With no tips left nothing is spent and TipsNotEnoughWindow opens instead, so
                    // this path never takes the count below zero.
                    if (Constants.gameData.tips > 0)
                    {
                        Dictionary<string, string> propsClickDic = new Dictionary<string, string>();
                        propsClickDic.Add("props","Tips");
                        propsClickDic.Add("module","Spell");
                        ModuleManager.Instance.uploadEventManager.UploadEvent("props_click", propsClickDic);
                        // The tip is spent and saved before the hint window opens. The dispatch
                        // makes UpdateUI show the new count.
                        Constants.gameData.tips -= 1;
                        ModuleManager.Instance.iOManager.SaveGameData();
                        ModuleManager.Instance.gameDataEvent.Dispatch(EventId.gameData);
                        SpellTipsWindow tipsWindow = (SpellTipsWindow)ModuleManager.Instance.windowManager.OpenWindow(WindowType.SpellTipsWindow);
                        tipsWindow.Init(currentStrongSpelling);
                        // While the spelling guide is unfinished, opening a hint also raises the
                        // SpellGuide event.
                        if (!Constants.guide.spell)
                        {
                            ModuleManager.Instance.gameDataEvent.Dispatch(EventId.SpellGuide);
                        }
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
                    // Without a jump, JumpNotEnoughWindow opens and the level stays as it is.
                    if (Constants.gameData.jumps > 0)
                    {
                        Dictionary<string, string> propsClickDic = new Dictionary<string, string>();
                        propsClickDic.Add("props","Jump");
                        propsClickDic.Add("module","Spell");
                        ModuleManager.Instance.uploadEventManager.UploadEvent("props_click", propsClickDic);
                        Constants.gameData.jumps -= 1;
                        ModuleManager.Instance.iOManager.SaveGameData();
                        // Save counts the skipped level as cleared before the next one opens.
                        Save();
                        ModuleManager.Instance.windowManager.CloseWindow(selfType);
                        SpellWindow spellWindow = (SpellWindow)ModuleManager.Instance.windowManager.OpenWindow(WindowType.SpellWindow);
                        // The next level starts with isDeletePower true, so it charges power like
                        // a normal start. index + 1 is a valid entry because JumpBtn is hidden on
                        // the last level.
                        spellWindow.Init(index + 1, true);
                    }
                    else
                    {
                        ModuleManager.Instance.windowManager.OpenWindow(WindowType.JumpNotEnoughWindow);
                    }
                });
            }
        }
    }
    private void Save()
    {
        // Progress grows only when the level just left is at or past the saved count. With a count
        // of 3, leaving index 2 raises it to 4, while leaving index 0 changes nothing.
        if (index + 1 >= Constants.gameData.spellBreakThroughCount)
        {
            Constants.gameData.spellBreakThroughCount += 1;
            ModuleManager.Instance.iOManager.SaveGameData();
        }
        // Dispatched in both cases, so listeners see the current data whether or not progress
        // moved.
        ModuleManager.Instance.gameDataEvent.Dispatch(EventId.gameData);
    }
    private void UpdateUI(string str)
    {
        // The title shows 第n关 with n = index + 1; tip and jump counts are read fresh from
        // Constants.gameData on each event.
        Helper.TransformHelper.FindChildByName(transform, "TittleText").GetComponent<Text>().text = string.Format("第{0}关", index + 1);
        Helper.TransformHelper.FindChildByName(transform, "TipsText").GetComponent<Text>().text = Constants.gameData.tips.ToString();
        Helper.TransformHelper.FindChildByName(transform, "JumpText").GetComponent<Text>().text = Constants.gameData.jumps.ToString();
    }
    private void DeletePower()
    {
        if (!isDeletePower)
        {
            return;
        }
        //闯关后扣取体力
        if (Constants.gameData.power > 0)
        {
            // The cost is the spelling entry's DepletePower, whatever the level.
            Constants.gameData.power -= Constants.GameBreakthroughList.GameBreakthrough[(int)CrossType.Spell].DepletePower;
            // Only a positive balance is charged; the new value is saved and broadcast at once.
            ModuleManager.Instance.iOManager.SaveGameData();
            ModuleManager.Instance.gameDataEvent.Dispatch(EventId.gameData);
        }
    }
    public void Init(int index, bool isDeletePower = true)
    {
        // Both fields are set before DeletePower and UpdateUI run, since those read them.
        this.isDeletePower = isDeletePower;
        currentStrongSpelling = Constants.StrongestSpelList.StrongestSpelling[index];
        this.index = index;
        // There is no level after the last one, so the jump button is hidden there.
        Helper.TransformHelper.FindChildByName(transform, "JumpBtn").gameObject.SetActive(index < Constants.StrongestSpelList.StrongestSpelling.Count - 1);
        DeletePower();
        Print.Log(currentStrongSpelling.Answer);
        int count = 2;
        // An entry with an empty Pic3 gives two pieces, otherwise three.
        if (string.IsNullOrEmpty(currentStrongSpelling.Pic3))
        {
            count = 2;
        }
        else
        {
            count = 3;
        }
        // item is a template: each piece is a copy of it, made active and placed under
        // ZigenContent without keeping its world position.
        GameObject initGameObject = Helper.TransformHelper.FindChildByName(transform, "item").gameObject;
        Transform zigenContent = Helper.TransformHelper.FindChildByName(transform, "ZigenContent");
        for (int i = 0; i < count; i++)
        {
            GameObject g = GameObject.Instantiate(initGameObject);
            g.SetActive(true);
            g.transform.SetParent(zigenContent, false);
            // From the second level on, each new copy has an even chance of moving to the front,
            // which shuffles the pieces; the first level keeps Pic1, Pic2, Pic3 in order. With
            // three pieces where only the third moves, the order becomes Pic3, Pic1, Pic2.
            if (index != 0)
            {
                if (Random.Range(0, 2) == 0)
                {
                    g.transform.SetSiblingIndex(0);
                }
            }
            if (i == 0)
            {
                Helper.TransformHelper.FindChildByName(g.transform, "itemImage").GetComponent<Image>().sprite = MonoSingleton<ResManager>.Instance.LoadImage(currentStrongSpelling.Pic1);
                Helper.TransformHelper.FindChildByName(g.transform, "itemImage").GetComponent<Image>().SetNativeSize();
                Helper.TransformHelper.FindChildByName(g.transform, "itemImage").localScale = new Vector3(0.6f, 0.6f, 0.6f);
                // The image child is renamed to its picture name last, because after the rename it
                // can no longer be found as itemImage.
                Helper.TransformHelper.FindChildByName(g.transform, "itemImage").name = currentStrongSpelling.Pic1;
            }
            else if (i == 1)
            {
                Helper.TransformHelper.FindChildByName(g.transform, "itemImage").GetComponent<Image>().sprite = MonoSingleton<ResManager>.Instance.LoadImage(currentStrongSpelling.Pic2);
                Helper.TransformHelper.FindChildByName(g.transform, "itemImage").GetComponent<Image>().SetNativeSize();
                Helper.TransformHelper.FindChildByName(g.transform, "itemImage").localScale = new Vector3(0.6f, 0.6f, 0.6f);
                Helper.TransformHelper.FindChildByName(g.transform, "itemImage").name = currentStrongSpelling.Pic2;
            }
            else
            {
                Helper.TransformHelper.FindChildByName(g.transform, "itemImage").GetComponent<Image>().sprite = MonoSingleton<ResManager>.Instance.LoadImage(currentStrongSpelling.Pic3);
                Helper.TransformHelper.FindChildByName(g.transform, "itemImage").GetComponent<Image>().SetNativeSize();
                Helper.TransformHelper.FindChildByName(g.transform, "itemImage").localScale = new Vector3(0.6f, 0.6f, 0.6f);
                Helper.TransformHelper.FindChildByName(g.transform, "itemImage").name = currentStrongSpelling.Pic3;
            }
        }
        // The guide is attached only until Constants.guide.spell is set.
        if (!Constants.guide.spell)
        {
            Singleton<SpellGuideWindow>.Instance.Init(transform);
        }
        ModuleManager.Instance.gameDataEvent.AddEventListener(EventId.gameData, UpdateUI);
        // Dispatching right after subscribing fills the title and counters at once instead of
        // waiting for the next data change.
        ModuleManager.Instance.gameDataEvent.Dispatch(EventId.gameData);
    }
}

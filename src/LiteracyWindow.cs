/*
 * Hosts the practice for one word. Init stores the index and list, sets up LiteratacyCtrl on
 * "Body" and the top button manager on "TopSellectContainer", charges stamina, and subscribes
 * UpdateUI to the gameData event before raising it so the tips count shows. OnDisable destroys
 * WanCtrl's pintu object and drops the UpdateUI subscription. Update forwards each frame's
 * deltaTime to WanCtrl. RegisterUIEvent binds the back, jump, tips and help buttons by name.
 */
using Game.View;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class LiteracyWindow : BaseWindow
{
    int index;
    List<LiteracyPractice> list;

    public LiteracyWindow()
    {
        selfType = WindowType.LiteracyWindow;
        scenesType = ScenesType.None;
        resident = false;
        resName = "LiteracyPracticeWindow/LiteratacyWindow/LiteratacyWindow";
    }

    public void JumpBtnActive(bool active)
    {
        Helper.TransformHelper.FindChildByName(transform, "JumpBtn").gameObject.SetActive(active);
    }

    public void TipsBtnActive(bool active)
    {
        Helper.TransformHelper.FindChildByName(transform, "TipsBtn").gameObject.SetActive(active);
    }

    public void HelpBtnActive(bool active)
    {
        Helper.TransformHelper.FindChildByName(transform, "HeleBtn").gameObject.SetActive(active);
    }

    public override void Update(float deltaTime)
    {
        base.Update(deltaTime);


        // WanCtrl is ticked from this window's Update with the same deltaTime.
        Singleton<WanCtrl>.Instance.Update(deltaTime);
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
        Singleton<WanCtrl>.Instance.DestroyPinTuGO();

        // Removes the exact handler added in Init, so a later Init does not leave two
        // subscriptions.
        MonoSingleton<ModuleManager>.Instance.gameDataEvent.RemoveEventListener(EventId.gameData, UpdateUI);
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
                      MonoSingleton<ModuleManager>.Instance.windowManager.CloseWindow(selfType);
                      MonoSingleton<ModuleManager>.Instance.windowManager.OpenWindow(WindowType.GameDataIndexWindow);
                      // Back resets currentProgress to -1 after swapping windows.
                      Singleton<LiteratacyTopButtonManager>.Instance.currentProgress = -1;
                  });
            }
            else if (buttonList[i].name == "JumpBtn")
            {
                buttonList[i].onClick.AddListener(() =>
                  {
                      Dictionary<string, string> dic = new Dictionary<string, string>();
                      dic.Add("props", "Jump");
                      dic.Add("module", "Literacy");
                      MonoSingleton<ModuleManager>.Instance.uploadEventManager.UploadEvent("props_click", dic);
                      // Jump logs a props_click event and moves to the next step with no answer
                      // check and no cost.
                      Singleton<LiteratacyTopButtonManager>.Instance.NextProgress();
                  });
            }
            else if (buttonList[i].name == "TipsBtn")
            {
                buttonList[i].onClick.AddListener(() =>
                {
                    if (Constants.gameData.tips > 0)
                    {
                        Dictionary<string, string> dic = new Dictionary<string, string>();
                        dic.Add("props", "Tips");
                        dic.Add("module", "Literacy");
                        MonoSingleton<ModuleManager>.Instance.uploadEventManager.UploadEvent("props_click", dic);


                        // At progress 2 the tips window opens with the current entry. At any other
                        // progress a PintuPreviewImage event is raised instead.
                        if (Singleton<LiteratacyTopButtonManager>.Instance.currentProgress == 2)
                        {
                            ((LiteratacyTipsWindow)MonoSingleton<ModuleManager>.Instance.windowManager.OpenWindow(WindowType.LiteratacyTipsWindow)).Init(list[index]);
                        }
                        else
                        {
                            MonoSingleton<ModuleManager>.Instance.gameDataEvent.Dispatch(EventId.PintuPreviewImage);

                        }
                        // A tip is spent on either branch, for example 3 becomes 2. It is then
                        // saved, and gameData is raised so UpdateUI rewrites "TipsText".
                        Constants.gameData.tips--;
                        MonoSingleton<ModuleManager>.Instance.iOManager.SaveGameData();

                        MonoSingleton<ModuleManager>.Instance.gameDataEvent.Dispatch(EventId.gameData);

                    }
                    else
                    {
                        // With no tips, the pintu object is hidden while TipsNotEnoughWindow is
                        // open. OpenPintuGO listens for LiteratacyPintuGOActive to show it again.
                        Singleton<WanCtrl>.Instance.PintuGOActive(false);

                        MonoSingleton<ModuleManager>.Instance.gameDataEvent.AddEventListener(EventId.LiteratacyPintuGOActive, OpenPintuGO);
                        MonoSingleton<ModuleManager>.Instance.windowManager.OpenWindow(WindowType.TipsNotEnoughWindow);
                    }
                }
                );
            }
            else if (buttonList[i].name == "HeleBtn")
            {
                buttonList[i].onClick.AddListener(() =>
                {
                    // LianCtrl.OpenHelpTips is one listener of this event. It shows that panel's
                    // help tips for two seconds.
                    MonoSingleton<ModuleManager>.Instance.gameDataEvent.Dispatch(EventId.OpenHelpTips);
                });
            }
        }
    }


    public void Init(int index, List<LiteracyPractice> list)
    {
        this.index = index;
        this.list = list;
        Singleton<LiteratacyCtrl>.Instance.Init(Helper.TransformHelper.FindChildByName(transform, "Body"), index, list);
        Singleton<LiteratacyTopButtonManager>.Instance.Init(Helper.TransformHelper.FindChildByName(transform, "TopSellectContainer"));

        //扣除体力
        DeletePower();

        // Subscribing and then raising the event at once fills "TipsText" without waiting for the
        // next change.
        MonoSingleton<ModuleManager>.Instance.gameDataEvent.AddEventListener(EventId.gameData, UpdateUI);
        MonoSingleton<ModuleManager>.Instance.gameDataEvent.Dispatch(EventId.gameData);
    }

    public void DeletePower()
    {
        // Called from Init and from the retry button in LiteracyFailWindow. The check only
        // requires stamina above zero, so with stamina 1 and a cost of 5 the result is -4.
        if (Constants.gameData.power > 0)
        {
            // The cost is read from the GameBreakthrough entry at index CrossType.Literacy. The
            // change is saved and then broadcast.
            Constants.gameData.power -= Constants.GameBreakthroughList.GameBreakthrough[(int)CrossType.Literacy].DepletePower;

            MonoSingleton<ModuleManager>.Instance.iOManager.SaveGameData();

            MonoSingleton<ModuleManager>.Instance.gameDataEvent.Dispatch(EventId.gameData);

        }
    }

    void UpdateUI(string str)
    {
        Helper.TransformHelper.FindChildByName(transform, "TipsText").GetComponent<Text>().text = Constants.gameData.tips.ToString();
    }

    void OpenPintuGO(string str)
    {
        // The pintu object is shown again only when the current progress is 3.
        if (Singleton<LiteratacyTopButtonManager>.Instance.currentProgress == 3)
        {
            Singleton<WanCtrl>.Instance.PintuGOActive(true);
        }
    }
}

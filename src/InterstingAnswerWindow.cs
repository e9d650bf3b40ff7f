/*
 * Runs a single quiz question. Init loads question number index from Constants and builds four
 * option buttons from a template. It charges power unless told not to, and subscribes UpdateUI to
 * the gameData event. That subscription is removed in OnDisable. Picking the right option starts
 * Success and a wrong one starts Fail. After a 0.5 s pause, each closes this window and opens the
 * result window with the same question and index. The tips and jump buttons spend items held in
 * Constants.gameData.
 */
using Game.View;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using DG.Tweening;

public class InterstingAnswerWindow : BaseWindow
{
    private InterestingQuestion interestingQuestion;
    /// <summary>
    /// One WaitForSeconds instance is shared by Success and Fail rather than allocated on every
    /// answer.
    /// </summary>
    private WaitForSeconds wait = new WaitForSeconds(0.5f);
    private int index;
    /// <summary>
    /// When false, Init skips the power charge. Every caller in this set relies on the default of
    /// true.
    /// </summary>
    private bool isDeletePower;
    public InterstingAnswerWindow()
    {
        this.selfType = WindowType.InterstingAnswerWindow;
        this.scenesType = ScenesType.None;
        this.resident = false;
        this.resName = "InterstingAnswerWindow/InterstingAnswerWindow";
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
        // Undoes the subscription made at the end of Init, so a closed window stops rewriting its
        // labels on later gameData events.
        ModuleManager.Instance.gameDataEvent.RemoveEventListener(EventId.gameData, this.UpdateUI);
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
                    ModuleManager.Instance.windowManager.OpenWindow(WindowType.GameDataIndexWindow);
                    ModuleManager.Instance.windowManager.CloseWindow(selfType);
                });
            }
            else if (buttonList[i].name == "TipsBtn")
            {
                buttonList[i].onClick.AddListener(() => {
                    // A tip costs one tips item. Without one, the tips-shortage window opens
                    // instead.
                    if (Constants.gameData.tips > 0)
                    {
                        Dictionary<string, string> dic = new Dictionary<string, string>();
                        dic.Add("props", "Tips");
                        dic.Add("module", "InterstingAnswer");
                        ModuleManager.Instance.uploadEventManager.UploadEvent("props_click", dic);

                        // The item is decremented, saved and dispatched before the tips window
                        // opens, so this window's TipsText already shows the new count.
                        Constants.gameData.tips--;
                        ModuleManager.Instance.iOManager.SaveGameData();
                        ModuleManager.Instance.gameDataEvent.Dispatch(EventId.gameData);
                        InterstingAnswerTipsWindow window = (InterstingAnswerTipsWindow)ModuleManager.Instance.windowManager.OpenWindow(WindowType.InterstingAnswerTipsWindow);
                        window.Init(interestingQuestion);
                    }
                    else
                    {
                        ModuleManager.Instance.windowManager.OpenWindow(WindowType.TipsNotEnoughWindow);
                    }
                });
            }
            else if (buttonList[i].name == "JumpBtn")
            {
                buttonList[i].onClick.AddListener(() => {
                    // A jump costs one jumps item and moves to the next question without
                    // answering. It gives no coins and no daily progress, unlike a correct answer.
                    if (Constants.gameData.jumps > 0)
                    {
                        Dictionary<string, string> dic = new Dictionary<string, string>();
                        dic.Add("props", "Jump");
                        dic.Add("module", "InterstingAnswer");
                        ModuleManager.Instance.uploadEventManager.UploadEvent("props_click", dic);

                        Constants.gameData.jumps--;
                        ModuleManager.Instance.iOManager.SaveGameData();
                        // Save raises the breakthrough count as though this question had been
                        // passed.
                        Save();
                        ModuleManager.Instance.windowManager.CloseWindow(selfType);
                        InterstingAnswerWindow window = (InterstingAnswerWindow)ModuleManager.Instance.windowManager.OpenWindow(WindowType.InterstingAnswerWindow);
                        // The replacement window is initialised with index + 1 and the default
                        // isDeletePower, so the jump also charges power.
                        window.Init(index + 1);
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
        // Advances progress only from the furthest question. With a count of 3, jumping index 2
        // raises it to 4, while jumping index 0 leaves it at 3. Nothing here caps it at the
        // question total.
        if (index + 1 >= Constants.gameData.InterestingQuestionBreakThroughCount)
        {
            Constants.gameData.InterestingQuestionBreakThroughCount++;
            ModuleManager.Instance.iOManager.SaveGameData();
        }
        ModuleManager.Instance.gameDataEvent.Dispatch(EventId.gameData);
    }

    /// <summary>
    /// The string parameter is there to fit the gameData listener signature, and its value is
    /// ignored.
    /// </summary>
    private void UpdateUI(string str)
    {
        // The level title is 1-based, so index 0 shows level 1.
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

        // The charge is skipped when power is already zero or below. Otherwise DepletePower from
        // the quiz's breakthrough config is subtracted, saved and broadcast.
        if (Constants.gameData.power > 0)
        {
            Constants.gameData.power -= Constants.GameBreakthroughList.GameBreakthrough[(int)CrossType.InterstingAnswer].DepletePower;
            ModuleManager.Instance.iOManager.SaveGameData();
            ModuleManager.Instance.gameDataEvent.Dispatch(EventId.gameData);
        }
    }

    public void Init(int index,bool isDeletePower =true)
    {
        this.isDeletePower = isDeletePower;
        // index must be inside the question list, or this indexer throws before any UI is built.
        interestingQuestion = Constants.InterestingQuestionList.InterestingQuestion[index];
        this.index = index;
        // There is no question after the last one, so the jump button is hidden there.
        Helper.TransformHelper.FindChildByName(transform, "JumpBtn").gameObject.SetActive(index < Constants.InterestingQuestionList.InterestingQuestion.Count - 1);
        // Power is charged once per Init, before any option is shown.
        DeletePower();
        Helper.TransformHelper.FindChildByName(transform, "Timu").GetComponent<Text>().text = interestingQuestion.Tittle;
        GameObject itemPre = Helper.TransformHelper.FindChildByName(transform, "Item").gameObject;
        Transform itemContentTran = Helper.TransformHelper.FindChildByName(transform, "ItemContent");
        // Exactly four options are built, and each clone is tagged with the letter A to D matching
        // its position.
        for (int i = 0; i < 4; i++)
        {
            GameObject go = GameObject.Instantiate(itemPre);
            go.SetActive(true);
            go.transform.SetParent(itemContentTran, false);

            int j = i;
            if(j == 0)
            {
                Helper.TransformHelper.FindChildByName(go.transform, "Text").GetComponent<Text>().text = interestingQuestion.OptionA;
                go.GetComponent<InterstingAnswerRightAnswer>().InterstingAnswerEnum = InterstingAnswerEnum.A;
            }
            else if(j == 1)
            {
                Helper.TransformHelper.FindChildByName(go.transform, "Text").GetComponent<Text>().text = interestingQuestion.OptionB;
                go.GetComponent<InterstingAnswerRightAnswer>().InterstingAnswerEnum = InterstingAnswerEnum.B;
            }
            else if(j == 2)
            {
                Helper.TransformHelper.FindChildByName(go.transform, "Text").GetComponent<Text>().text = interestingQuestion.OptionC;
                go.GetComponent<InterstingAnswerRightAnswer>().InterstingAnswerEnum = InterstingAnswerEnum.C;
            }
            else if(j == 3)
            {
                Helper.TransformHelper.FindChildByName(go.transform, "Text").GetComponent<Text>().text = interestingQuestion.OptionD;
                go.GetComponent<InterstingAnswerRightAnswer>().InterstingAnswerEnum = InterstingAnswerEnum.D;
            }

            // A click compares RightAnswer with the clone's enum name using ordinal,
            // case-sensitive equality. For example, "B" matches only the button tagged B.
            go.GetComponent<Button>().onClick.AddListener(() => {
                if(String.Equals(interestingQuestion.RightAnswer,go.GetComponent<InterstingAnswerRightAnswer>().InterstingAnswerEnum.ToString())){
                    // The chosen button takes the sprite of the RightImage or ErrorImage child as
                    // instant feedback during the 0.5 s pause.
                    go.GetComponent<UnityEngine.UI.Image>().sprite = Helper.TransformHelper.FindChildByName(transform, "RightImage").GetComponent<UnityEngine.UI.Image>().sprite;
                    // The coroutine runs on ModuleManager.Instance, so it keeps going while it
                    // closes this window.
                    ModuleManager.Instance.StartCoroutine(Success());
                    
                }
                else
                {
                    go.GetComponent<UnityEngine.UI.Image>().sprite = Helper.TransformHelper.FindChildByName(transform, "ErrorImage").GetComponent<UnityEngine.UI.Image>().sprite;
                    ModuleManager.Instance.StartCoroutine(Fail());
                }
            });
        }

        // The first time the quiz is played, the guide window opens on top and gets this window
        // and the current question.
        if (!Constants.guide.interstingAnswer)
        {
            InterstingAnswerGuideWIndow window = (InterstingAnswerGuideWIndow)ModuleManager.Instance.windowManager.OpenWindow(WindowType.InterstingAnswerGuideWIndow);
            window.Init(interestingQuestion,this);
        }

        // Subscribing and then dispatching at once fills the title, tips and jump labels without
        // waiting for another gameData change.
        ModuleManager.Instance.gameDataEvent.AddEventListener(EventId.gameData, this.UpdateUI);
        ModuleManager.Instance.gameDataEvent.Dispatch(EventId.gameData);
        
    }

    public IEnumerator Success()
    {
        yield return wait;
        ModuleManager.Instance.windowManager.CloseWindow(WindowType.InterstingAnswerWindow);
        InterstingAnswerSuccessWindow window = (InterstingAnswerSuccessWindow)ModuleManager.Instance.windowManager.OpenWindow(WindowType.InterstingAnswerSuccessWindow);
        // The success window receives the question and index. Its own Init then awards coins and
        // advances progress.
        window.Init(interestingQuestion, index);
        
    }

    private IEnumerator Fail()
    {
        // Shake fires at once on the wrong answer, before the 0.5 s pause and the switch to the
        // fail window.
        ModuleManager.Instance.unity2AndroidManager.Shake();
        yield return wait;
        ModuleManager.Instance.windowManager.CloseWindow(WindowType.InterstingAnswerWindow);
        InterstingAnswerFailWIndow window = (InterstingAnswerFailWIndow)ModuleManager.Instance.windowManager.OpenWindow(WindowType.InterstingAnswerFailWIndow);
        window.Init(index, interestingQuestion);
    }
}

/*
 * Shows the daily tasks: a fixed sign-in row plus rows cloned from a template for DailyTask
 * entries 1 to Count - 5, each with a progress bar and a chest button. RegisterUIEvent subscribes
 * TodayProgress listeners for the sign-in row and for task rows 1 to 16, then dispatches
 * TodayProgress so each listener paints its row from Constants. Each listener passes its row to
 * ChangeState, which readies the chest of a full bar and wires its claim. A claim dispatches
 * TodayProgress again and opens DailyTaskRewardWindow.
 */
using DG.Tweening;
using Game.View;
using Helper;
using UnityEngine;
using UnityEngine.UI;

public class DailyTaskWindow : BaseWindow
{
    /// <summary>
    /// Only sets the window's type, scene type, resident flag and resource name; UI lookups happen
    /// later, in RegisterUIEvent and OnEnable.
    /// </summary>
    public DailyTaskWindow()
    {
      
        this.selfType = WindowType.DailyTaskWindow;
        this.scenesType = ScenesType.None;
        this.resident = true;
        this.resName = "DailyTaskWindow/DailyTaskWindow";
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
        //窗口打开动画
        ModuleManager.Instance.animationManager.OpenWindowAnimation(TransformHelper.FindChildByName(transform, "BG"));

    }

    protected override void OnRemoveListener()

    {
        base.OnRemoveListener();
    }

    /// <summary>
    /// Wires the back button, builds rows and listeners in UpdateUI, then dispatches TodayProgress;
    /// the dispatch must come after UpdateUI, or the rows would miss their first paint and keep the
    /// template's values.
    /// </summary>
    protected override void RegisterUIEvent()
    {
        base.RegisterUIEvent();

        for (var i = 0; i < buttonList.Length; i++)
        {
            if (buttonList[i].name == "BackBtn")
            {
                // Closes the window through its own selfType, then calls advManager.ShowNative.
                buttonList[i].onClick.AddListener(delegate ()
                {
                    ModuleManager.Instance.windowManager.CloseWindow(selfType);
                    ModuleManager.Instance.advManager.ShowNative();
                });
                continue;
            }
        }
      UpdateUI();
                    ModuleManager.Instance.gameDataEvent.Dispatch(EventId.TodayProgress);

    }

    private void UpdateUI()
    {
        // The sign-in row is the scene object Item0, not a clone, and uses DailyTask[0] with the
        // fixed key todaySign. Its bar is set full only when todayIsSign is true, and nothing here
        // lowers it.
        ModuleManager.Instance.gameDataEvent.AddEventListener(EventId.TodayProgress, (string value) =>
        {
            string flag = "todaySign";
            GameObject go = TransformHelper.FindChildByName(transform, "Item0").gameObject;
            if (Constants.todaySign.todayIsSign == true)
            {
                TransformHelper.FindChildByName(go.transform, "Front").GetComponent<Image>().fillAmount = 1;


            }
            ChangeState(go, flag, Constants.DailyTaskList.DailyTask[0]);
        });

        // Item is the template cloned for each task row, and Content is their parent; passing
        // false to SetParent keeps each clone's local layout.
        GameObject item = TransformHelper.FindChildByName(transform, "Item").gameObject;
        Transform content = TransformHelper.FindChildByName(transform, "Content");

        // With 21 rows, i runs 1 to 16, so index 0 (the sign-in row) and the last four rows get no
        // clone.
        for (var i = 1; i < Constants.DailyTaskList.DailyTask.Count - 4; i++)
        {

            // Declared inside the loop body, so each lambda below captures its own row and clone,
            // not the last iteration's.
            var dailyTask = Constants.DailyTaskList.DailyTask[i];
            GameObject go = Instantiate(item);
            go.transform.SetParent(content, false);
            go.SetActive(true);
            TransformHelper.FindChildByName(go.transform, "Tittle").GetComponent<Text>().text = dailyTask.Content;
            // The index picks the counter: 1–4 spell, 5–8 seePicture, 9–12 literatacy, 13–16
            // interstingAnswer.
            if (i == 1 || i == 2 || i == 3 || i == 4)
            {
                ModuleManager.Instance.gameDataEvent.AddEventListener(EventId.TodayProgress, (string value) =>
                {

                    // The text is capped at the target, e.g. spellProgress 7 with ProgressCount 5
                    // shows 5/5. The fill uses the raw ratio, 3/5 = 0.6, and Unity clamps
                    // fillAmount to 0..1, so 7/5 reads as exactly 1.
                    int spellCount = Constants.todayProgress.spellProgress >= dailyTask.ProgressCount ? dailyTask.ProgressCount : Constants.todayProgress.spellProgress;
                    TransformHelper.FindChildByName(go.transform, "ProgressText").GetComponent<Text>().text = string.Format("{0}/{1}", spellCount, dailyTask.ProgressCount);
                    TransformHelper.FindChildByName(go.transform, "Front").GetComponent<Image>().fillAmount = Constants.todayProgress.spellProgress / float.Parse(dailyTask.ProgressCount.ToString());
                    // The key is the category name plus the target, e.g. Spell5; ChangeState hands
                    // it to dailyTaskManager for the claimed check and for AddProgress.
                    string flag = "Spell" + dailyTask.ProgressCount.ToString();
                    ChangeState(go, flag, dailyTask);

                });
            }
            else if (i == 5 || i == 6 || i == 7 || i == 8)
            {
                ModuleManager.Instance.gameDataEvent.AddEventListener(EventId.TodayProgress, (string value) =>
                {

                    // Same steps as the spell branch, reading seePictureProgress with the
                    // SeePicture key prefix.
                    int spellCount = Constants.todayProgress.seePictureProgress >= dailyTask.ProgressCount ? dailyTask.ProgressCount : Constants.todayProgress.seePictureProgress;
                    TransformHelper.FindChildByName(go.transform, "ProgressText").GetComponent<Text>().text = string.Format("{0}/{1}", spellCount, dailyTask.ProgressCount);
                    TransformHelper.FindChildByName(go.transform, "Front").GetComponent<Image>().fillAmount = Constants.todayProgress.seePictureProgress / float.Parse(dailyTask.ProgressCount.ToString());
                    string flag = "SeePicture" + dailyTask.ProgressCount.ToString();
                    ChangeState(go, flag, dailyTask);
                });

            }
            else if (i == 9 || i == 10 || i == 11 || i == 12)
            {
                ModuleManager.Instance.gameDataEvent.AddEventListener(EventId.TodayProgress, (string value) =>
                {

                    // Same steps, reading literatacyProgress with the Literatacy prefix.
                    int spellCount = Constants.todayProgress.literatacyProgress >= dailyTask.ProgressCount ? dailyTask.ProgressCount : Constants.todayProgress.literatacyProgress;
                    TransformHelper.FindChildByName(go.transform, "ProgressText").GetComponent<Text>().text = string.Format("{0}/{1}", spellCount, dailyTask.ProgressCount);
                    TransformHelper.FindChildByName(go.transform, "Front").GetComponent<Image>().fillAmount = Constants.todayProgress.literatacyProgress / float.Parse(dailyTask.ProgressCount.ToString());
                    string flag = "Literatacy" + dailyTask.ProgressCount.ToString();
                    ChangeState(go, flag, dailyTask);
                });
            }
            else if (i == 13 || i == 14 || i == 15 || i == 16)
            {
                ModuleManager.Instance.gameDataEvent.AddEventListener(EventId.TodayProgress, (string value) =>
                {

                    // Same steps, reading interstingAnswerProgress with the InterstingAnswer
                    // prefix.
                    int spellCount = Constants.todayProgress.interstingAnswerProgress >= dailyTask.ProgressCount ? dailyTask.ProgressCount : Constants.todayProgress.interstingAnswerProgress;
                    TransformHelper.FindChildByName(go.transform, "ProgressText").GetComponent<Text>().text = string.Format("{0}/{1}", spellCount, dailyTask.ProgressCount);
                    TransformHelper.FindChildByName(go.transform, "Front").GetComponent<Image>().fillAmount = Constants.todayProgress.interstingAnswerProgress / float.Parse(dailyTask.ProgressCount.ToString());
                    string flag = "InterstingAnswer" + dailyTask.ProgressCount.ToString();
                    ChangeState(go, flag, dailyTask);
                });
            }
        }

    }

    /// <summary>
    /// A bar below 1 leaves the chest untouched. A full bar shows the opened chest, disabled, if
    /// the key is already claimed; otherwise it makes the chest ready and clickable.
    /// </summary>
    private void ChangeState(GameObject go, string flag, DailyTask dailyTask)
    {
        if (TransformHelper.FindChildByName(go.transform, "Front").GetComponent<Image>().fillAmount >= 1)
        {
            if (ModuleManager.Instance.dailyTaskManager.GetIsRewardByKey(flag) == true)
            {
                TransformHelper.FindChildByName(go.transform, "TreasureBtn").GetComponent<Button>().interactable = false;
                // The sprite is copied from the row's OpenTreasure child, so each chest look comes
                // from the prefab.
                TransformHelper.FindChildByName(go.transform, "TreasureBtn").GetComponent<Image>().sprite = TransformHelper.FindChildByName(go.transform, "OpenTreasure").GetComponent<Image>().sprite;
                return;

            }
            // A chest that is already ready got its click listener from an earlier dispatch.
            if (TransformHelper.FindChildByName(go.transform, "TreasureBtn").GetComponent<Button>().interactable)
            {
                return;
            }
            // Runs the first time a full, unclaimed bar is seen: it enables the chest, shows the
            // ReadyTreasure sprite and calls AddProgress(flag, false). The interactable guard
            // above keeps these steps and the listener from repeating on later dispatches.
            TransformHelper.FindChildByName(go.transform, "TreasureBtn").GetComponent<Button>().interactable = true;
            TransformHelper.FindChildByName(go.transform, "TreasureBtn").GetComponent<Image>().sprite = TransformHelper.FindChildByName(go.transform, "ReadyTreasure").GetComponent<Image>().sprite;
            ModuleManager.Instance.dailyTaskManager.AddProgress(flag, false);
            TransformHelper.FindChildByName(go.transform, "TreasureBtn").GetComponent<Button>().onClick.AddListener(delegate ()
          {

              // Claims with AddProgress(flag, true) and disables the button at once. It then
              // dispatches TodayProgress so every row, this one included, repaints from the
              // manager's state.
              ModuleManager.Instance.dailyTaskManager.AddProgress(flag, true);

              TransformHelper.FindChildByName(go.transform, "TreasureBtn").GetComponent<Button>().interactable = false;
              ModuleManager.Instance.gameDataEvent.Dispatch(EventId.TodayProgress);
              // The cast expects OpenWindow to return the DailyTaskRewardWindow instance; the
              // reward carries only the row's coin and power.
              DailyTaskRewardWindow window = (DailyTaskRewardWindow)ModuleManager.Instance.windowManager.OpenWindow(WindowType.DailyTaskRewardWindow);
              window.Init(new PropReward { coinCount = dailyTask.TreasureGetCoin, powerCount = dailyTask.TreasureGetPower }, dailyTask);


          });

        }

    }
}

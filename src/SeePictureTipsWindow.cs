/*
 * Shows the answer of a see-picture level as a hint; the fail popup opens it after a rewarded
 * video. Init must be called after the window opens. It fills EnglishText for Type 3 or builds one
 * character tile per answer letter for other types, then loads the answer image. BackBtn and
 * EnterBtn both only close the window.
 */
using DG.Tweening;
using Game.View;
using Helper;
using UnityEngine;
using UnityEngine.UI;

public class SeePictureTipsWindow : BaseWindow
{
    public SeePictureTipsWindow()
    {
        selfType = WindowType.SeePictureTipsWindow;
        scenesType = ScenesType.None;
        resident = false;
        resName = "TipsWindow/SeePictureTipsWindow"; //输入窗口资源名称
    }

    public override void Update(float deltaTime)
    {
        base.Update(deltaTime);
    }

    protected override void Awake()
    {
        base.Awake();
        MonoSingleton<ModuleManager>.Instance.animationManager.OpenWindowAnimation(transform.FindChildByName("BG"));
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

    public void Init(SeePicture seePicture)
    {
        string strText = seePicture.RightAnswer;

        // Type 3 answers are shown as one text; every other Type is split into characters.
        if (seePicture.Type == 3)
        {
            transform.FindChildByName("EnglishText")
                                 .gameObject.SetActive(true);
            transform.FindChildByName("EnglishText")
                     .GetComponent<Text>().text = seePicture.RightAnswer;
        }
        else
        {
            GameObject item = transform.FindChildByName("Item").gameObject;
            Transform content = transform.FindChildByName("Content");
            foreach (var character in strText)
            {
                // Tiles are appended under Content and never removed here, so a second Init on the
                // same window would show the answer twice.
                GameObject go = Instantiate(item);
                go.SetActive(true);
                go.transform.SetParent(content, false);
                go.transform.FindChildByName("ContentText")
                    .GetComponent<Text>().text = character.ToString();
            }
        }

        string strImageName = seePicture.FileName;
        //截取
        strImageName = strImageName.Split('.')[0];
        transform.FindChildByName("AnswerImage")
                 .GetComponent<Image>().sprite = MonoSingleton<ResManager>.Instance.LoadSeePicture(strImageName);

    }
    protected override void RegisterUIEvent()
    {
        base.RegisterUIEvent();
        for (int i = 0; i < buttonList.Length; i++)
        {
            // BackBtn and EnterBtn have the same effect, and neither changes game data.
            if (buttonList[i].name == "BackBtn")
            {
                buttonList[i].onClick.AddListener(() =>
                {
                    MonoSingleton<ModuleManager>.Instance.windowManager.CloseWindow(selfType);
                });
            }
            else if (buttonList[i].name == "EnterBtn")
            {
                buttonList[i].onClick.AddListener(() =>
                {
                    MonoSingleton<ModuleManager>.Instance.windowManager.CloseWindow(selfType);
                });
            }
        }
    }
}

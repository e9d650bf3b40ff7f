/*
 * Runs a pick-the-right-word step. It shows the current word and builds four buttons from the
 * list. A click compares the button's text with list[index].Word. A match calls NextProgress on
 * LiteratacyTopButtonManager; a miss opens LiteracyFailWindow with the current entry. Open shows
 * the panel and raises OpenHelpTips, which this controller also listens to: it shows "HelpTips"
 * and hides it again after two seconds. Init must run before Open, because Open uses the stored
 * transform.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Helper;
using System.Collections.Generic;

public class LianCtrl : Singleton<LianCtrl>
{
    private Transform transform;
    private int index;

    WaitForSeconds wait = new WaitForSeconds(2f);
    List<LiteracyPractice> list;
    public void Init(Transform transform, int index, List<LiteracyPractice> list)
    {
        this.transform = transform;
        this.list = list;
        this.index = index;
        InitUI();
    }

    void InitUI()
    {

        //汉字
        Transform word = TransformHelper.FindChildByName(transform, "Word");
        word.GetComponent<Text>().text = list[index].Word;


        CreateItem();


        MonoSingleton<ModuleManager>.Instance.gameDataEvent.AddEventListener(EventId.OpenHelpTips, OpenHelpTips);

    }

    void CreateItem()
    {
        GameObject item = TransformHelper.FindChildByName(transform, "item").gameObject;


        Transform parentTransform = TransformHelper.FindChildByName(transform, "ParentContainer");
        // Choices are the current word and the next three; near the list end they wrap round to the
        // start of the list.
        for (int i = 0; i < 4; i++)
        {
            GameObject go = GameObject.Instantiate<GameObject>(item);

            go.transform.SetParent(parentTransform, false);
            go.SetActive(true);

            // For index 0 the buttons keep creation order, so the right word comes first. For
            // later words, each button has a 50% chance of moving to the front, because
            // Random.Range(0, 2) returns 0 or 1.
            if (index != 0)
            {
                if (Random.Range(0, 2) == 1)
                {
                    go.transform.SetSiblingIndex(0);
                }
            }

            Text text = TransformHelper.FindChildByName(go.transform, "Text").GetComponent<Text>();
            // Wrap example: with 10 words and index 8, i = 2 gives 10 - 10 = list[0], and i = 3
            // gives list[1].
            if (index + i < list.Count)
            {
                text.text = list[index + i].Word;
            }
            else
            {
                text.text = list[index + i - list.Count].Word;
            }
            Button btn = go.GetComponent<Button>();
            // The lambda reads text.text when the click happens, so it checks whatever the button
            // shows at that time.
            btn.onClick.AddListener(() =>
            {
                if (IsRight(text.text))
                {
                    Singleton<LiteratacyTopButtonManager>.Instance.NextProgress();
                }
                else
                {
                    ((LiteracyFailWindow)MonoSingleton<ModuleManager>.Instance.windowManager.OpenWindow(WindowType.LiteracyFailWindow)).Init(list[index]);
                }
            });
        }
    }

    //检查是否对了
    bool IsRight(string text)
    {
        // The comparison is ordinal, so any button whose text equals the current word counts as
        // right, including a duplicate entry.
        return string.Equals(text, list[index].Word);
    }

    public void Open()
    {
        transform.gameObject.SetActive(true);
        MonoSingleton<ModuleManager>.Instance.gameDataEvent.Dispatch(EventId.OpenHelpTips);
        Singleton<RenCtrl>.Instance.PlayAudioFile();
    }
    public void Close()
    {
        transform.gameObject.SetActive(false);
    }

    void OpenHelpTips(string str)
    {
        TransformHelper.FindChildByName(transform, "HelpTips").gameObject.SetActive(true);
        // The coroutine is hosted by ModuleManager. The two-second wait reuses the single
        // WaitForSeconds field.
        MonoSingleton<ModuleManager>.Instance.StartCoroutine(CloseHelpTips());
    }
    IEnumerator CloseHelpTips()
    {
        yield return wait;

        // The stored transform may be gone by the end of the wait, so it is checked before hiding
        // the tips.
        if (transform != null)
        {
            TransformHelper.FindChildByName(transform, "HelpTips").gameObject.SetActive(false);
        }
    }


}

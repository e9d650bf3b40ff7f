/*
 * Controls the first stage. Init fills the Word, Pinyin and Phrase labels for list[index] and
 * wires the audio button. Open shows the panel and plays the syllable clips. After three seconds,
 * it moves the top bar to the next tab if the player is still on tab 0. Coroutines run on
 * ModuleManager.Instance.
 */
using Game.Const;
using Helper;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class RenCtrl : Singleton<RenCtrl>
{
    private Transform transform;
    private int index;
    private List<LiteracyPractice> list;
    /// <summary>
    /// wait is the gap between syllable clips; waitNext is the delay before auto-advancing.
    /// </summary>
    private WaitForSeconds wait = new WaitForSeconds(1);
    private WaitForSeconds waitNext = new WaitForSeconds(3);


    public void Init(Transform transform,int index,List<LiteracyPractice> list)
    {
        this.transform = transform;
        this.list = list;
        this.index = index;
        InitUI();
    }

    private void InitUI()
    {
        // Rebuilds the phrase word by word, wrapping each character equal to Word in a red
        // rich-text tag. For example, Word "大" and Phrase "大人 小" give "<color=red>大</color>人 小 "
        // with a trailing space. A Word longer than one character never matches a single
        // character.
        string[] strings = list[index].Phrase.Split(' ');
        string newPhrase = "";
        Print.Log("list[index].Word)  " + list[index].Word);
        for(int i = 0;i < strings.Length;i++)
        {
            string s = strings[i];

            for (int j = 0; j < s.Length; j++)
            {
                Print.Log(s[j]);

                string newStr;
                if (s[j].ToString() == list[index].Word)
                {
                    Print.Log("相等" + s[j].ToString());
                    newStr = $"<color=red>{s[j]}</color>";
                }
                else
                {
                    newStr = s[j].ToString();
                }
                newPhrase += newStr;
            }
            newPhrase += " ";
        }
        transform.FindChildByName("Word").GetComponent<Text>().text = list[index].Word;
        transform.FindChildByName("Pinyin").GetComponent<Text>().text = list[index].Pinyin;
        transform.FindChildByName("Phrase").GetComponent<Text>().text = newPhrase;
        transform.FindChildByName("AudioBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            PlayAudioFile();
        });
    }

    public void PlayAudioFile()
    {
        ModuleManager.Instance.StartCoroutine(PlayAudio());
    }

    public void Open()
    {
        PlayAudioFile();
        transform.gameObject.SetActive(true);

        ModuleManager.Instance.StartCoroutine(GotoNext());
    }

    private IEnumerator PlayAudio()
    {
        // Plays the space-separated PinyinFile entries in order, waiting one second after each
        // one, the last included.
        string[] files = list[index].PinyinFile.Split(' ');
        for(int i =0; i < files.Length;i++)
        {
            ModuleManager.Instance.audioManger.PlayPinyinAudio(files[i]);
            yield return wait;
        }
    }

    public void Close()
    {
        transform.gameObject.SetActive(false);
    }

    private IEnumerator GotoNext()
    {
        // The check respects the player's own tab change: if they left tab 0 during the wait,
        // nothing advances.
        yield return waitNext;
        if(Singleton<LiteratacyTopButtonManager>.Instance.currentProgress == 0)
        {
            Singleton<LiteratacyTopButtonManager>.Instance.NextProgress();
        }
    }
}

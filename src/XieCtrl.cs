/*
 * Controls the writing stage panel: Init shows list[index].Word in the "Word" label, and Open and
 * Close toggle the panel.
 */
using Helper;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class XieCtrl : Singleton<XieCtrl>
{
    private Transform transform;
    private int index;
    private List<LiteracyPractice> list;

    /// <summary>
    /// Stores the list and index; here only the Word label reads them.
    /// </summary>
    public void Init(Transform transform, int index, List<LiteracyPractice> list)
    {
        this.transform = transform;
        this.list = list;
        this.index = index;
        InitUI();
    }

    private void InitUI()
    {
        transform.FindChildByName("Word").GetComponent<Text>().text = list[index].Word;
    }

    public void Open()
    {
        transform.gameObject.SetActive(true);
    }

    public void Close()
    {
        transform.gameObject.SetActive(false);
    }
}

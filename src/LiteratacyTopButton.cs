/*
 * Wraps one tab of the literacy top bar. Init binds a cloned transform and sets its label, Select
 * and UnSelect toggle the background Image and the text colour, and AddListener attaches the click
 * action.
 */
using Helper;
using System;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class LiteratacyTopButton : ComponentScript
{
    private Transform transform;
    private Image image;
    private Text text;

    public void Init(Transform transform,string content)
    {
        this.transform = transform;
        image = transform.GetComponent<Image>();
        text = transform.FindChildByName("Text").GetComponent<Text>();
        text.text = content;
    }

    public void Select()
    {
        image.enabled = true;
        text.color = new Color(148f/255,67f/255,0,1);
    }

    public void UnSelect()
    {
        image.enabled = false;
        text.color = Color.white;
    }

    /// <summary>
    /// Clears earlier listeners first, so a second call replaces the action instead of adding
    /// another.
    /// </summary>
    public void AddListener(Action action)
    {
        transform.GetComponent<Button>().onClick.RemoveAllListeners();
        transform.GetComponent<Button>().onClick.AddListener(() =>
        {
            action();
        });
    }

}

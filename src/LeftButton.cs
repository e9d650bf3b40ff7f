/*
 * Drives one chapter button in a list. Init binds the button's Image and its child Text, and sets
 * the label. After that, Select and UnSelect swap the sprite and text color. AddListener replaces
 * any earlier click handler with one action. Init must run first, because every other method uses
 * the fields it sets.
 */
using DG.Tweening;
using Helper;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class LeftButton : ComponentScript
{
    Transform transform;
    Image image;
    Text text;
    public LeftButton()
    {

    }
    public void Init(Transform transform, string content)
    {
        this.transform = transform;
        image = transform.GetComponent<Image>();
        text = TransformHelper.FindChildByName(transform, "Text").GetComponent<Text>();
        text.text = content;
    }
    public void Select()
    {

        image.sprite = ResManager.Instance.LoadSprite("Select");
        text.color = new Color(0f, 0.2941176f, 0.5019608f, 1f);
    }
    public void UnSelect()
    {
        image.sprite = ResManager.Instance.LoadSprite("Unselect");
        text.color = new Color(0.9176471f, 0.5450981f, 0.09019608f, 1f);
    }
    public void AddListener(System.Action action)
    {
        // Clearing the listeners first means a reused button fires only the newest action and not
        // the ones bound earlier.
        transform.GetComponent<Button>().onClick.RemoveAllListeners();
        transform.GetComponent<Button>().onClick.AddListener(() =>
        {
            action.Invoke();
        });
    }

}

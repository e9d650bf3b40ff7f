/*
 * Drives one numbered level button in the spell chapter list. Init caches the button's Text, Image
 * and Button, then picks one of three states by comparing the button's level with the player's
 * progress count. ChangeColor applies the matching sprite, text color and clickability for that
 * state. AddListener must come after Init, because it uses the Button that Init caches.
 */
using Helper;
using System;
using UnityEngine;
using UnityEngine.UI;

public class IndexRightButtonCtrl : ComponentScript
{
    private RightButtonState spellIndexRightButtonState;
    private int level = 1;

    private Text text;
    private Image image;
    private Button button;

    /// <summary>
    /// Each reference is looked up only while it is still null, so repeat Init calls on the same
    /// instance skip the child search.
    /// </summary>
    private void initUI(Transform transform)
    {
        if (text == null)
        {
            text = TransformHelper.FindChildByName(transform, "Text").GetComponent<Text>();
        }

        if (image == null)
        {
            image = transform.GetComponent<Image>();
        }

        if (button == null)
        {
            button = transform.GetComponent<Button>();
        }
    }

    public void Init(int level, int spellBreakThroughCount, Transform transform, string textStr)
    {
        this.level = level;
        initUI(transform);
        text.text = textStr;
        // Example with a progress count of 5: levels 1 to 4 become Unlock, level 5 becomes
        // Selected, and levels 6 and up become Locked.
        if (level < spellBreakThroughCount)
        {
            spellIndexRightButtonState = RightButtonState.Unlock;
        }
        else if (level == spellBreakThroughCount)
        {
            spellIndexRightButtonState = RightButtonState.Selected;
        }
        else if (level > spellBreakThroughCount)
        {
            spellIndexRightButtonState = RightButtonState.Locked;
        }

        ChangeColor(spellIndexRightButtonState);
    }

    /// <summary>
    /// Only the Locked state turns interactable off, so taps on levels past the progress count are
    /// ignored.
    /// </summary>
    private void ChangeColor(RightButtonState spellIndexRightButtonState)
    {
        if (spellIndexRightButtonState == RightButtonState.Unlock)
        {
            image.sprite = ModuleManager.Instance.resManager.LoadSprite("btn_level_unlock");
            text.color = new Color(0, 0.45882353f, 0.65882355f, 1);
            button.interactable = true;
        }
        else if (spellIndexRightButtonState == RightButtonState.Locked)
        {
            image.sprite = ModuleManager.Instance.resManager.LoadSprite("btn_level_lock");
            text.color = new Color(0.4627451f, 0.54901963f, 0.58431375f, 1);
            button.interactable = false;
        }
        else if (spellIndexRightButtonState == RightButtonState.Selected)
        {
            image.sprite = ModuleManager.Instance.resManager.LoadSprite("btn_level_select");
            text.color = new Color(0.91764706f, 0.54509807f, 0.09019608f, 1);
            button.interactable = true;
        }
    }

    public void AddListener(Action action)
    {
        // Clearing first leaves exactly one code-added handler, even if AddListener runs again on
        // the same button.
        button.onClick.RemoveAllListeners();
        button.onClick.AddListener(() => { action(); });
    }
}

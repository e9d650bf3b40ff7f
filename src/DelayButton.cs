/*
 * A button that plays the "tips" effect on click, then turns itself off for 0.6 seconds.
 */
using UnityEngine.UI;

public class DelayButton : Button
{
    protected override void Awake()
    {
        base.onClick.AddListener(delegate
        {
            MonoSingleton<AudioManger>.Instance.PlayMusicEffect("tips");
            this.interactable = false;
            // Invoke looks up OpenClick by its name string, so renaming that method would stop the
            // button from re-enabling.
            base.Invoke("OpenClick", 0.6f);
        });
    }

    private void OpenClick()
    {
        this.interactable = true;
    }
}

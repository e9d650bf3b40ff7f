/*
 * Plays the "tips" sound effect whenever the button is clicked.
 */
using UnityEngine.UI;

public class AudioButton : Button
{
    protected override void Awake()
    {
        base.onClick.AddListener(delegate { MonoSingleton<AudioManger>.Instance.PlayMusicEffect("tips"); });
    }
}

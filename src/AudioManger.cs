/*
 * Plays sound effects and pinyin clips loaded through ResManager, and does nothing when
 * Constants.settings.isAudio is off or Awake found no AudioSource.
 */
using UnityEngine;
public class AudioManger : MonoSingleton<AudioManger>
{
    private AudioSource audioSource;
    private void Awake()
    {
        audioSource = FindObjectOfType<AudioSource>();
    }
    public void PlayMusicEffect(string name)
    {
        if (!Constants.settings.isAudio)
        {
            return;
        }
        if (audioSource != null)
        {
            audioSource.PlayOneShot(MonoSingleton<ResManager>.Instance.LoadMusicEffect(name));
        }
    }

    public void PlayPinyinAudio(string name)
    {
        if (!Constants.settings.isAudio)
        {
            return;
        }
        if (audioSource != null)
        {
            // Unlike effects, this clip plays through a temporary source at the world origin
            // rather than through audioSource.
            AudioSource.PlayClipAtPoint(MonoSingleton<ResManager>.Instance.LoadAudioClip(name), Vector3.zero);
        }
    }
}

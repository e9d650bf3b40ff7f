/*
 * Each method adds a fixed Resources folder in front of the name and loads by type. LoadImage
 * reads from Spell and LoadAudioClip from Pinyin. A missing asset gives null from the sprite,
 * prefab and clip loaders. LoadConfig instead reads .text from the result, so a missing config
 * throws.
 */
using UnityEngine;

/// <summary>
/// 资源加载，都从Resources下读
/// </summary>
public class ResManager : MonoSingleton<ResManager>
{
    public string LoadConfig(string name)
    {
        return Resources.Load<TextAsset>("Config/" + name).text;
    }

    public Sprite LoadSprite(string name)
    {
        return Resources.Load<Sprite>("Sprites/" + name);
    }

    public Sprite LoadImage(string name)
    {
        return Resources.Load<Sprite>("Spell/" + name);
    }

    public Sprite LoadSeePicture(string name)
    {
        return Resources.Load<Sprite>("SeePicture/" + name);
    }

    public GameObject LoadPinTuGo(string name)
    {
        return Resources.Load<GameObject>("Prefabs/" + name);
    }

    public AudioClip LoadMusicEffect(string name)
    {
        return Resources.Load<AudioClip>("Audio/" + name);
    }

    public AudioClip LoadAudioClip(string name)
    {
        return Resources.Load<AudioClip>("Pinyin/" + name);
    }
}

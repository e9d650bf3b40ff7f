/*
 * Plays DOTween entrance tweens: it scales a transform from zero to one over 0.5 s, or slides its
 * local y from 1000 to 0 over 0.3 s.
 */
using DG.Tweening;
using UnityEngine;

public class AnimationManager : MonoSingleton<AnimationManager>
{
    public void OpenWindowAnimation(Transform transform)
    {
        transform.localScale = Vector3.zero;
        transform.DOScale(Vector3.one, 0.5f);
    }

    public void UpToDown(Transform transform)
    {
        transform.localPosition = new Vector3(0, 1000, 0);
        transform.DOLocalMoveY(0, 0.3f);
    }
}

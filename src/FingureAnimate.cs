/*
 * Moves the object over one second to local (22, 12) for MoveType.X, else to (151, 12), jumping
 * back and repeating 100 times.
 */
using UnityEngine;
using DG.Tweening;

public class FingureAnimate : MonoBehaviour
{
    public MoveType moveType;
    void Start()
    {
        if (moveType == MoveType.X)
        {
            transform.DOLocalMove(new Vector3(22f, 12, 0f), 1, false).SetLoops(100, LoopType.Restart);
        }
        else
        {
            transform.DOLocalMove(new Vector3(151, 12, 0f), 1, false).SetLoops(100, LoopType.Restart);
        }
    }

}

/*
 * Slides the object back and forth along local x by distance, each leg taking m_time seconds.
 * Every finished tween starts the reverse one, e.g. x goes 0 to 100, back to 0, then to 100 again.
 */
using UnityEngine;
using DG.Tweening; 

public class UIMove : MonoBehaviour
{
    /// <summary>
    /// 时间
    /// </summary>
    public float m_time = 0.5f;
    /// <summary>
    /// 移动距离
    /// </summary>
    public float distance = 100;
    /// <summary>
    /// 自身的transform
    /// </summary>
    Transform m_trans;
    void Start()
    {
        m_trans = transform;
        MyPingPong(m_trans.localPosition.x, m_trans.localPosition.x + distance);
    }
    private void MyPingPong(float from, float to)
    {
        m_trans.DOLocalMoveX(to, m_time).OnComplete(delegate
        {
            MyPingPong(to, from);
        });
    }
}

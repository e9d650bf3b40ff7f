/*
 * Lets the player drag a spelling piece: the first drag moves it under SpellWindow's writtenBG.
 * Every drag event then sets its position from the pointer, clamped to 100 units of writtenBG's
 * origin on each axis.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 拼字格子上的字
/// </summary>
public class ZigenCtrl : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    /// <summary>
    /// When set, the piece keeps the spot where it was grabbed under the pointer; when clear, its
    /// pivot jumps to the pointer.
    /// </summary>
    [Header("是否精准拖拽")]
    public bool m_isPrecision;

    private Vector3 m_offset;          //鼠标点击位置和图片当前位置的差
    private RectTransform m_rt;        //该对象组件
    private Transform writtenBG;
    private void Start()
    {
        m_rt = this.gameObject.GetComponent<RectTransform>();
        // SpellWindow must already be open when this component starts, since writtenBG is read
        // from it once here.
        writtenBG = ((SpellWindow)ModuleManager.Instance.windowManager.GetWindow(WindowType.SpellWindow)).writtenBG;
    }
    //开始拖拽
    public void OnBeginDrag(PointerEventData eventData)
    {
        this.transform.SetParent(writtenBG);
        if (m_isPrecision)
        {
            Vector3 globalMousePos;
            RectTransformUtility.ScreenPointToWorldPointInRectangle(m_rt, eventData.position, eventData.pressEventCamera, out globalMousePos);
            //计算UI层相对于摄像机的位置，鼠标点击位置和图片当前位置的差值
            m_offset = this.transform.position - globalMousePos;
        }
        else
        {
            //将图片中心设置为鼠标拖拽点
            m_offset = Vector3.zero;
        }
        SetDraggedPosition(eventData);
        ModuleManager.Instance.gameDataEvent.Dispatch(EventId.SpellGuide);
    }
    //拖拽过程
    public void OnDrag(PointerEventData eventData)
    {
        SetDraggedPosition(eventData);
    }

    //拖拽结束
    public void OnEndDrag(PointerEventData eventData)
    {
        SetDraggedPosition(eventData);
    }

    /// <summary>
    /// 设置拖拽点位置
    /// </summary>
    private void SetDraggedPosition(PointerEventData eventData)
    {
        //判断鼠标的屏幕位置是否在UI面板内，然后获取转换到UI面板的位置
        Vector3 globalMousePos;
        // If the pointer cannot be mapped onto the piece's plane, the position is left alone, but
        // the clamp below still runs.
        if (RectTransformUtility.ScreenPointToWorldPointInRectangle(m_rt, eventData.position, eventData.pressEventCamera, out globalMousePos))
        {
            m_rt.position = globalMousePos + m_offset;
        }
        // The clamp works in the parent's local space: a piece at (150, -30) ends at (100, -30),
        // and z is reset to 0.
        this.transform.localPosition = new Vector3(Mathf.Clamp(this.transform.localPosition.x, -100f, 100f), Mathf.Clamp(this.transform.localPosition.y, -100f, 100f), 0);
    }
}

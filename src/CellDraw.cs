using UnityEngine;

/// <summary>
/// 拼图块的边框，数据在DC_CellDraw里
/// </summary>
public class CellDraw : MonoBehaviour
{
}

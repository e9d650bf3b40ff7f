using UnityEngine;
/// <summary>
/// 父类UI脚本(统一封装所有子UI脚本  致力于解决子UI脚本外部调用不能使用Update，Start，Awake，OnDestroy问题)
/// </summary>
public class UIBaseMonoBehaviour
{
    /// <summary>
    /// 单例
    /// </summary>
    private static UIBaseMonoBehaviour instance;
    /// <summary>
    /// Awake runs once per instance, from inside the lazy getter.
    /// </summary>
    private UIBaseMonoBehaviour()
    {
        Awake();
    }
    /// <summary>
    /// 单例
    /// </summary>
    public static UIBaseMonoBehaviour Instance
    {
        get { if (instance == null) { instance = new UIBaseMonoBehaviour(); } return instance; }
    }

    /// <summary>
    /// 每帧调用
    /// </summary>
    public virtual void Update()
    {

    }
    /// <summary>
    /// 初始化时执行(自动执行)
    /// </summary>
    public virtual void Awake()
    {

    }
    /// <summary>
    /// 销毁时调用
    /// </summary>
    public virtual void OnDestroy()
    {
        // Clearing it lets the next Instance access build a fresh object and run Awake again.
        instance = null;
    }
}

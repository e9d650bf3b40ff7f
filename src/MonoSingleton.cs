using UnityEngine;

/// <summary>
/// 单例组件基类。第一次取Instance时先找场景里已有的组件，找不到就新建一个常驻物体挂上去
/// </summary>
public class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;

    public static T Instance
    {
        get
        {
            // Several subclasses have their own private Awake, so the instance is kept here and
            // not registered in a base Awake.
            if (instance == null)
            {
                instance = FindObjectOfType<T>();
                if (instance == null)
                {
                    GameObject go = new GameObject(typeof(T).Name);
                    DontDestroyOnLoad(go);
                    instance = go.AddComponent<T>();
                }
            }
            return instance;
        }
    }
}

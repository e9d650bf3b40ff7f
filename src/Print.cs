/*
 * Sends messages to Debug.Log only while isDebug is true, and it starts false.
 */
using UnityEngine;

/// <summary>
/// 日志输出，isDebug关掉后不打印
/// </summary>
public static class Print
{
    public static bool isDebug = false;

    public static void Log(object message)
    {
        if (isDebug)
        {
            Debug.Log(message);
        }
    }
}

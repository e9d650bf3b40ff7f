/*
 * Any thread can queue an action here. Update then runs all queued actions on the main thread,
 * including ones queued while the queue is being emptied.
 */
using System;
using System.Collections.Concurrent;
using UnityEngine;

/// <summary>
/// SDK回调可能不在主线程，先放进队列，Update里在主线程执行
/// </summary>
public class EventManager : MonoSingleton<EventManager>
{
    private ConcurrentQueue<Action> actions = new ConcurrentQueue<Action>();

    public void AddEvent(Action action)
    {
        actions.Enqueue(action);
    }

    private void Update()
    {
        Action action;
        while (actions.TryDequeue(out action))
        {
            action();
        }
    }
}

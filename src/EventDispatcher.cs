/*
 * Maps event names to lists of string callbacks. Dispatch calls them in the order they were added,
 * with one payload that defaults to the empty string. A callback added twice runs twice, and the
 * two-argument remove takes off one copy at a time.
 */
using System;
using System.Collections.Generic;

namespace Game.Event
{
    /// <summary>
    /// 事件派发，按注册顺序通知，同一个监听加几次就收几次
    /// </summary>
    public class EventDispatcher
    {
        private Dictionary<string, List<Action<string>>> listeners = new Dictionary<string, List<Action<string>>>();

        public void AddEventListener(string key, Action<string> listener)
        {
            if (!listeners.ContainsKey(key))
            {
                listeners.Add(key, new List<Action<string>>());
            }
            listeners[key].Add(listener);
        }

        /// <summary>
        /// 去掉这个事件的所有监听
        /// </summary>
        public void RemoveEventListener(string key)
        {
            listeners.Remove(key);
        }

        public void RemoveEventListener(string key, Action<string> listener)
        {
            if (listeners.ContainsKey(key))
            {
                // List.Remove drops only the first matching entry; the key stays, even when its
                // list becomes empty.
                listeners[key].Remove(listener);
            }
        }

        public void Dispatch(string key, string value = "")
        {
            // An event nobody listens to is ignored.
            if (!listeners.ContainsKey(key))
            {
                return;
            }
            // Handlers open and close windows that add and remove listeners, so run a copy.
            foreach (Action<string> listener in listeners[key].ToArray())
            {
                // If a listener throws, the listeners after it do not run for this dispatch.
                listener(value);
            }
        }
    }
}

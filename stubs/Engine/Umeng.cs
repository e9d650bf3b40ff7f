// Stand-in for the Umeng analytics SDK: each call prints an [umeng] line with its attributes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Umeng
{
    public class Analytics
    {
        static void Send(string line) { Console.WriteLine("[umeng] " + line); }
        /// <summary>
        /// Ignores the app key, which the real SDK needs to initialize.
        /// </summary>
        public static void StartWithAppKeyAndChannelId(string appKey, string channelId) { Send("start " + channelId); }
        public static void SetLogEnabled(bool value) { }
        public static void Event(string eventId) { Send(eventId); }
        public static void Event(string eventId, Dictionary<string, string> attributes)
        {
            Send(eventId + " " + string.Join(" ", attributes.Select(p => p.Key + "=" + p.Value)));
        }
        public static void onPause() { Send("onPause"); }
        public static void onResume() { Send("onResume"); }
        public static void onKillProcess() { Send("onKillProcess"); }
    }
}

/*
 * Starts Umeng analytics on Awake and sends named events, with optional string attributes, through
 * UploadEvent. Each constant holds an event id whose string is the same as its name.
 */
using System.Collections.Generic;
using UnityEngine;

public class UploadEventManager : MonoSingleton<UploadEventManager>
{
    public const string home_show = "home_show";
    public const string home_click = "home_click";
    public const string spelling_checkpoint_achieved = "spelling_checkpoint_achieved";
    public const string knowledge_checkpoint_achieved = "knowledge_checkpoint_achieved";
    public const string literacy_checkpoint_achieved = "literacy_checkpoint_achieved";
    public const string answer_checkpoint_achied = "answer_checkpoint_achied";
    public const string knowledge_unlock_click = "knowledge_unlock_click";
    public const string literacy_unlock_click = "literacy_unlock_click";
    public const string props_click = "props_click";
    public const string task_receive_click = "task_receive_click";
    public const string sign_receive_click = "sign_receive_click";
    public const string store_buy_click = "store_buy_click";

    void Awake()
    {
        Umeng.Analytics.StartWithAppKeyAndChannelId("YOUR_UMENG_APP_KEY", BuildConfig.GetChannelId());
        // Umeng's logging follows Print.isDebug.
        Umeng.Analytics.SetLogEnabled(Print.isDebug);
    }

    public void UploadEvent(string eventId, Dictionary<string, string> attributes = null)
    {
        // A null attributes value uses the overload that sends only the event id.
        if (attributes == null)
        {
            Umeng.Analytics.Event(eventId);
        }
        else
        {
            Umeng.Analytics.Event(eventId, attributes);
        }
    }
}

/*
 * A coroutine, so it only runs when started with StartCoroutine. It sends the raw bytes as a POST
 * with a JSON content type and waits for the reply. On success it passes the body text to onDone.
 * The using block disposes the request when the coroutine ends.
 */
using System;
using System.Collections;
using UnityEngine.Networking;

namespace Game.Module
{
    /// <summary>
    /// 网络请求
    /// </summary>
    public class NetWorkManager
    {
        /// <summary>
        /// POST json，成功才回调返回的内容
        /// </summary>
        public IEnumerator PostByString(string url, byte[] body, Action<string> onDone)
        {
            using (UnityWebRequest request = new UnityWebRequest(url, "POST"))
            {
                request.uploadHandler = new UploadHandlerRaw(body);
                request.downloadHandler = new DownloadHandlerBuffer();
                request.SetRequestHeader("Content-Type", "application/json");
                yield return request.SendWebRequest();
                if (request.isNetworkError || request.isHttpError)
                {
                    // On a network or HTTP error, onDone is never called, and this log appears
                    // only while Print.isDebug is true.
                    Print.Log("PostByString " + url + " " + request.error);
                }
                else if (onDone != null)
                {
                    onDone(request.downloadHandler.text);
                }
            }
        }
    }
}

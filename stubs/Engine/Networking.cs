// Stand-in for UnityEngine.Networking: UnityWebRequest does real HTTP and is finished before the
// next frame. The setting UNITY_HOSTS (host=http://127.0.0.1:PORT, comma separated) points a host
// that the code names at this machine; nothing else is rewritten.
using System;
using System.Linq;
using System.Net.Http;

namespace UnityEngine.Networking
{
    public class UploadHandlerRaw
    {
        internal byte[] data;
        public UploadHandlerRaw(byte[] data) { this.data = data; }
    }

    public class DownloadHandlerBuffer
    {
        public string text { get; internal set; }
    }

    public class UnityWebRequestAsyncOperation : YieldInstruction { }

    public class UnityWebRequest : IDisposable
    {
        /// <summary>
        /// Requests give up after 10 seconds here, while Unity's UnityWebRequest has no timeout by
        /// default.
        /// </summary>
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        string url, method;
        System.Collections.Generic.Dictionary<string, string> headers = new System.Collections.Generic.Dictionary<string, string>();
        public UploadHandlerRaw uploadHandler;
        public DownloadHandlerBuffer downloadHandler;
        public bool isNetworkError { get; private set; }
        public bool isHttpError { get; private set; }
        public string error { get; private set; }

        public UnityWebRequest(string url, string method)
        {
            this.url = url;
            this.method = method;
        }

        public void SetRequestHeader(string name, string value) { headers[name] = value; }

        static string Rewrite(string url)
        {
            var uri = new Uri(url);
            string hosts = Environment.GetEnvironmentVariable("UNITY_HOSTS") ?? "";
            foreach (string pair in hosts.Split(',', StringSplitOptions.RemoveEmptyEntries))
            {
                string[] kv = pair.Split('=', 2);
                if (kv.Length == 2 && kv[0].Trim() == uri.Host) return kv[1].Trim().TrimEnd('/') + uri.PathAndQuery;
            }
            return url;
        }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            try
            {
                var request = new HttpRequestMessage(new HttpMethod(method), Rewrite(url));
                if (uploadHandler != null)
                {
                    request.Content = new ByteArrayContent(uploadHandler.data);
                    if (headers.TryGetValue("Content-Type", out string type))
                        request.Content.Headers.ContentType = System.Net.Http.Headers.MediaTypeHeaderValue.Parse(type);
                }
                foreach (var h in headers.Where(h => h.Key != "Content-Type")) request.Headers.TryAddWithoutValidation(h.Key, h.Value);
                // This blocks until the body is read, so the request is done when SendWebRequest
                // returns; Unity's returns at once.
                HttpResponseMessage response = client.Send(request);
                string body = response.Content.ReadAsStringAsync().Result;
                if (downloadHandler != null) downloadHandler.text = body;
                isHttpError = !response.IsSuccessStatusCode;
                if (isHttpError) error = "HTTP/1.1 " + (int)response.StatusCode;
            }
            catch (Exception e)
            {
                isNetworkError = true;
                error = e.GetBaseException().Message;
            }
            return new UnityWebRequestAsyncOperation();
        }

        public void Dispose() { }
    }
}

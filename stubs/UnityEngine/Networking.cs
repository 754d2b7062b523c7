// Stand-in for Unity's WWW, WWWForm and UnityWebRequest: real HTTP, where the hosts the game names are mapped to ports on this machine by a setting
// (WebHosts.Map, or the environment variable GAME_WEB_HOSTS="host:port=127.0.0.1:port;..."). A host with no mapping fails as an unreachable one does.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public static class WebHosts
    {
        private static readonly Dictionary<string, string> s_Map = new Dictionary<string, string>();

        static WebHosts()
        {
            string setting = Environment.GetEnvironmentVariable("GAME_WEB_HOSTS");
            if (string.IsNullOrEmpty(setting)) return;
            foreach (string pair in setting.Split(';', StringSplitOptions.RemoveEmptyEntries))
            {
                string[] parts = pair.Split('=');
                if (parts.Length == 2) s_Map[parts[0].Trim()] = parts[1].Trim();
            }
        }

        /// <summary>Sends requests for "host:port" to "127.0.0.1:port" instead; null removes the mapping.</summary>
        public static void Map(string hostAndPort, string target)
        {
            if (target == null) s_Map.Remove(hostAndPort); else s_Map[hostAndPort] = target;
        }

        internal static Uri Resolve(string url)
        {
            Uri uri = new Uri(url);
            if (!s_Map.TryGetValue(uri.Host + ":" + uri.Port, out string target)) return null;
            return new Uri(uri.Scheme + "://" + target + uri.PathAndQuery);
        }

        /// <summary>
        /// Each request here gives up after ten seconds and is reported as a network error with
        /// code 0; Unity's UnityWebRequest has no timeout unless one is set.
        /// </summary>
        internal static readonly HttpClient Client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

        /// <summary>Runs the request on a worker; the result is read once the task has finished.</summary>
        internal static Task<(string text, byte[] data, string error, long code)> Send(string url, HttpContent content)
        {
            Uri target = Resolve(url);
            if (target == null) return Task.FromResult<(string, byte[], string, long)>((null, null, "Cannot resolve destination host", 0));
            return Task.Run(async () =>
            {
                try
                {
                    using (HttpResponseMessage response = content == null ? await Client.GetAsync(target) : await Client.PostAsync(target, content))
                    {
                        byte[] data = await response.Content.ReadAsByteArrayAsync();
                        string text = System.Text.Encoding.UTF8.GetString(data);
                        long code = (long)response.StatusCode;
                        return (text, data, response.IsSuccessStatusCode ? null : code + " " + response.ReasonPhrase, code);
                    }
                }
                catch (Exception e)
                {
                    return ((string)null, (byte[])null, e.InnerException?.Message ?? e.Message, 0L);
                }
            });
        }
    }

    public class DownloadHandler
    {
        public string text { get; internal set; }
        public byte[] data { get; internal set; }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        internal Task task;
        public override bool isDone { get { return task.IsCompleted; } }
    }

    public class UnityWebRequest : IDisposable
    {
        private readonly string m_Url;
        private Task<(string text, byte[] data, string error, long code)> m_Task;

        private UnityWebRequest(string url) { m_Url = url; }

        public static UnityWebRequest Get(string uri) { return new UnityWebRequest(uri); }

        /// <summary>
        /// A second call starts a new request in this stub; Unity throws instead when a request is
        /// sent twice.
        /// </summary>
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            m_Task = WebHosts.Send(m_Url, null);
            return new UnityWebRequestAsyncOperation { task = m_Task };
        }

        public bool isDone { get { return m_Task != null && m_Task.IsCompleted; } }
        public bool isNetworkError { get { return isDone && m_Task.Result.code == 0; } }
        public bool isHttpError { get { return isDone && m_Task.Result.code >= 400; } }
        public string error { get { return isDone ? m_Task.Result.error : null; } }
        /// <summary>
        /// This stub gives null until the task finishes, and a new handler on each read; in Unity,
        /// the handler that Get attaches is there from the start.
        /// </summary>
        public DownloadHandler downloadHandler { get { return isDone ? new DownloadHandler { text = m_Task.Result.text, data = m_Task.Result.data } : null; } }
        public void Dispose() { }
    }
}

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> m_Fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value) { m_Fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
    }

    public class WWW : CustomYieldInstruction, IDisposable
    {
        private readonly Task<(string text, byte[] data, string error, long code)> m_Task;

        public WWW(string url) { m_Task = Networking.WebHosts.Send(url, null); }

        public WWW(string url, WWWForm form) { m_Task = Networking.WebHosts.Send(url, new FormUrlEncodedContent(form.m_Fields)); }

        public bool isDone { get { return m_Task.IsCompleted; } }
        public string error { get { return isDone ? m_Task.Result.error : null; } }
        public string text { get { return isDone ? m_Task.Result.text ?? "" : ""; } }
        public override bool keepWaiting { get { return !isDone; } }
        public void Dispose() { }
    }
}

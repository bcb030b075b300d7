// Stand-in for the Unity engine: WWW and WWWForm, real HTTP requests run on a background task.
// A coroutine that yields a WWW resumes once the reply (or the failure) is in.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        private static readonly List<Task> running = new List<Task>();

        private volatile bool done;
        private string replyText = "", replyError;
        private byte[] replyBytes = new byte[0];

        /// <summary>GET url.</summary>
        public WWW(string url) : this(url, (WWWForm)null) { }

        /// <summary>POST the form's fields url-encoded to url (a GET when form is null).</summary>
        public WWW(string url, WWWForm form)
        {
            this.url = url;
            HttpContent content = form == null ? null : new ByteArrayContent(form.data);
            content?.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
            Task task = Send(form == null ? HttpMethod.Get : HttpMethod.Post, content);
            lock (running) running.Add(task);
        }

        public string url { get; }
        public bool isDone => done;
        public override bool keepWaiting => !done;

        /// <summary>The reply body, also when the status is an error; "" until done.</summary>
        public string text => done ? replyText : "";
        public byte[] bytes => done ? replyBytes : new byte[0];

        /// <summary>Null on success, else e.g. "404 Not Found" or the failure's message.</summary>
        public string error => done ? replyError : null;

        /// <summary>For the host: blocks until every request started so far is done (or the timeout).</summary>
        public static bool WaitForPending(int millisecondsTimeout)
        {
            Task[] tasks;
            lock (running) tasks = running.ToArray();
            return Task.WaitAll(tasks, millisecondsTimeout);
        }

        /// <summary>As the engine encodes URL parts: UTF-8, spaces as '+'.</summary>
        public static string EscapeURL(string s) => WebUtility.UrlEncode(s);

        public static string UnEscapeURL(string s) => WebUtility.UrlDecode(s);

        private async Task Send(HttpMethod method, HttpContent content)
        {
            try
            {
                using (var request = new HttpRequestMessage(method, url) { Content = content })
                using (var response = await client.SendAsync(request).ConfigureAwait(false))
                {
                    replyBytes = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                    replyText = Encoding.UTF8.GetString(replyBytes);
                    if (!response.IsSuccessStatusCode)
                        replyError = (int)response.StatusCode + " " + (response.ReasonPhrase ?? response.StatusCode.ToString());
                }
            }
            catch (Exception e)
            {
                replyError = e.Message;
            }
            finally
            {
                done = true;
                lock (running) running.RemoveAll(t => t.IsCompleted);
            }
        }

        public void Dispose() { }

        public override string ToString() => "WWW " + url;
    }

    /// <summary>Form fields for a POST, sent as application/x-www-form-urlencoded.</summary>
    public class WWWForm
    {
        private readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value ?? ""));
        public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString());

        public byte[] data
        {
            get
            {
                var sb = new StringBuilder();
                foreach (var f in fields)
                {
                    if (sb.Length > 0) sb.Append('&');
                    sb.Append(WWW.EscapeURL(f.Key)).Append('=').Append(WWW.EscapeURL(f.Value));
                }
                return Encoding.UTF8.GetBytes(sb.ToString());
            }
        }
    }
}

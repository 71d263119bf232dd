// Stand-in for Unity's UnityEngine.WWW and WWWForm: a synchronous HTTP GET/POST (host overridable by env UNITY_WWW_HOST).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net.Http;

namespace UnityEngine
{
    public class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

        public WWW(string url) : this(url, null)
        {
        }

        /// <summary>
        /// Unlike Unity, whose WWW starts the request and returns at once, this constructor blocks
        /// until the reply or a failure, so isDone is always true afterwards.
        /// </summary>
        public WWW(string url, WWWForm form)
        {
            try
            {
                string target = Redirect(url);
                using HttpResponseMessage response = form == null
                    ? client.GetAsync(target).GetAwaiter().GetResult()
                    : client.PostAsync(target, new FormUrlEncodedContent(form.fields)).GetAwaiter().GetResult();
                text = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                if (!response.IsSuccessStatusCode)
                {
                    error = "HTTP " + (int)response.StatusCode;
                }
            }
            catch (Exception e)
            {
                text = "";
                error = e.Message;
            }
            isDone = true;
        }

        public string text { get; } = "";

        public string error { get; }

        public bool isDone { get; }

        static string Redirect(string url)
        {
            string host = Environment.GetEnvironmentVariable("UNITY_WWW_HOST");
            int scheme = url.IndexOf("://", StringComparison.Ordinal);
            if (string.IsNullOrEmpty(host) || scheme < 0)
            {
                return url;
            }
            int path = url.IndexOfAny(new[] { '/', '?' }, scheme + 3);
            return host.TrimEnd('/') + (path < 0 ? "" : url.Substring(path));
        }
    }

    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value)
        {
            fields.Add(new KeyValuePair<string, string>(fieldName, value));
        }

        public void AddField(string fieldName, int i)
        {
            AddField(fieldName, i.ToString(CultureInfo.InvariantCulture));
        }
    }
}

// Stand-in for UnityEngine.Networking.UnityWebRequest: a real HTTP GET, done when sent.
// With WEB_BASE_URL set (for example http://127.0.0.1:8000) the request goes there with the URL's own path.
using System;
using System.Net.Http;

namespace UnityEngine.Networking
{
    public class UnityWebRequest
    {
        /// <summary>
        /// Requests fail after ten seconds and count as network errors, while Unity's
        /// UnityWebRequest waits with no limit unless its timeout is set.
        /// </summary>
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

        string url;

        public bool isNetworkError { get; private set; }
        public bool isHttpError { get; private set; }
        public DownloadHandler downloadHandler { get; } = new DownloadHandler();

        public static UnityWebRequest Get(string uri)
        {
            return new UnityWebRequest { url = uri };
        }

        public AsyncOperation SendWebRequest()
        {
            string baseUrl = Environment.GetEnvironmentVariable("WEB_BASE_URL");
            string target = string.IsNullOrEmpty(baseUrl) ? url : baseUrl.TrimEnd('/') + new Uri(url).PathAndQuery;
            try
            {
                using (HttpResponseMessage response = client.GetAsync(target).GetAwaiter().GetResult())
                {
                    isHttpError = (int)response.StatusCode >= 400;
                    downloadHandler.text = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                }
            }
            catch (Exception)
            {
                isNetworkError = true;
            }
            return new AsyncOperation();
        }
    }

    public class DownloadHandler
    {
        public string text { get; internal set; }
    }
}

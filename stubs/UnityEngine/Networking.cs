// Stand-in for UnityEngine.Networking's UnityWebRequest: a real HTTP GET through HttpClient; the
// coroutine that yields on it resumes the frame after the answer came.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public string text { get; internal set; }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        internal Task task;

        public override bool isDone => task.IsCompleted;

        internal override void WaitForCompletion()
        {
            task.Wait();
        }
    }

    public class UnityWebRequest : IDisposable
    {
        /// <summary>
        /// Requests here give up after 10 seconds and then count as a network error; a
        /// UnityWebRequest has no timeout unless its timeout property is set.
        /// </summary>
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

        public string url { get; private set; }
        public string error { get; private set; }
        public bool isNetworkError { get; private set; }
        public bool isHttpError { get; private set; }
        public DownloadHandler downloadHandler { get; } = new DownloadHandler();

        public static UnityWebRequest Get(string uri)
        {
            return new UnityWebRequest { url = uri };
        }

        // Nothing native is held here: the answer is read whole before the request is done.
        public void Dispose()
        {
        }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            return new UnityWebRequestAsyncOperation { task = Send() };
        }

        async Task Send()
        {
            try
            {
                using HttpResponseMessage response = await client.GetAsync(url);
                downloadHandler.text = await response.Content.ReadAsStringAsync();
                if (!response.IsSuccessStatusCode)
                {
                    isHttpError = true;
                    error = "HTTP/1.1 " + (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e) when (e is HttpRequestException || e is TaskCanceledException)
            {
                isNetworkError = true;
                error = e.Message;
            }
        }
    }
}

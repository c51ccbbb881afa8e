// Stand-in for Unity's WWW: a real HTTP GET, finished before the coroutine that yields it resumes.
using System;
using System.Net.Http;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };

        public string text { get; private set; } = "";
        public string error { get; private set; }

        public WWW(string url)
        {
            try
            {
                HttpResponseMessage response = client.GetAsync(url).GetAwaiter().GetResult();
                text = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e)
            {
                error = e.GetBaseException().Message;
            }
        }

        // Nothing is held after the constructor: the reply was read whole.
        public void Dispose()
        {
        }
    }
}

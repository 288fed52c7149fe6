// Stand-in for the engine's WWW: a real HTTP GET of its URL.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient();
        internal readonly Task task;
        public string text = string.Empty;
        public string error;

        public WWW(string url)
        {
            task = Fetch(url);
        }

        async Task Fetch(string url)
        {
            try
            {
                text = await client.GetStringAsync(url);
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }

        public static string EscapeURL(string s)
        {
            return Uri.EscapeDataString(s);
        }

        public float progress
        {
            // Only 0 or 1 here; Unity's progress also reports fractions while the download runs.
            get { return task.IsCompleted ? 1 : 0; }
        }

        public void Dispose()
        {
        }
    }

    public class WWWForm
    {
    }
}

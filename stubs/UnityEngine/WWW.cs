// Stand-in for Unity's WWW: a real HTTP GET. The environment variable WWW_PROXY (read here alone)
// names an HTTP proxy, which is how a run points the game's promotion host at the promotion
// server stand-in. AndroidJavaClass stands in for a device's Java side: it records each call.
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public sealed class WWW
    {
        readonly Task task;
        byte[] data = new byte[0];
        string failure;

        public WWW(string url)
        {
            task = Fetch(url);
        }

        public bool isDone => task.IsCompleted;
        public byte[] bytes => data;
        public string text => System.Text.Encoding.UTF8.GetString(data);
        public string error => failure;

        async Task Fetch(string address)
        {
            try
            {
                var proxy = Environment.GetEnvironmentVariable("WWW_PROXY");
                var handler = new HttpClientHandler { UseProxy = !string.IsNullOrEmpty(proxy), Proxy = string.IsNullOrEmpty(proxy) ? null : new WebProxy(proxy) };
                using (var client = new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(10) })
                using (var reply = await client.GetAsync(address))
                {
                    data = await reply.Content.ReadAsByteArrayAsync();
                    if (!reply.IsSuccessStatusCode)
                        failure = (int)reply.StatusCode + " " + reply.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                failure = e.Message;
            }
        }

        /// <summary>The host lets a coroutine that waits on a request resume once it is answered.</summary>
        internal bool WaitDone()
        {
            task.Wait(TimeSpan.FromSeconds(15));
            return true;
        }
    }

    public class AndroidJavaClass
    {
        readonly string className;

        public AndroidJavaClass(string className) => this.className = className;

        public void CallStatic(string methodName, params object[] args) => Host.JavaCalls.Add(className + "." + methodName);

        public T CallStatic<T>(string methodName, params object[] args)
        {
            CallStatic(methodName, args);
            return default(T);
        }
    }
}

// Stand-in for the Unity engine's WWW (Unity 4): a real HTTP GET in the background through
// HttpClient, which honours http_proxy, so a run can point an address at a server on this machine.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly Task<string> request;

        public WWW(string url) { request = client.GetStringAsync(url); }

        // The loop waits for the reply as a frame would, rather than running ahead of it.
        internal bool Wait() { try { request.Wait(); } catch (AggregateException) { } return true; }

        public bool isDone => request.IsCompleted;
        public string error => request.IsFaulted ? (request.Exception.InnerException ?? request.Exception).Message : null;
        public string text => request.IsCompletedSuccessfully ? request.Result : "";
    }
}

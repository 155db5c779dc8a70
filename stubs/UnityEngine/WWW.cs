// Stand-in for the Unity engine's WWW: a real HTTP GET that a coroutine waits on.
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW
    {
        private static readonly HttpClient s_client = new HttpClient();
        private readonly Task<string> m_request;

        public WWW(string url) { m_request = s_client.GetStringAsync(url); }

        public bool isDone => m_request.IsCompleted;

        public string text => m_request.IsCompletedSuccessfully ? m_request.Result : "";
    }
}

// Stand-in for the Unity engine: WWW, a real HTTP GET run in the background; coroutines wait while isDone is false.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction
    {
        private static readonly HttpClient _client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        private volatile bool _done;
        private string _text = "";
        private string _error;

        public bool isDone => _done;
        public override bool keepWaiting => !_done;
        public string text => _done ? _text : "";
        public string error => _done ? _error : null;

        public WWW(string url)
        {
            // Here no request is made when Application reports no network, and the error is set at
            // once; Unity's WWW attempts the request anyway.
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                _error = "Cannot resolve destination host";
                _done = true;
                return;
            }
            Task.Run(async () =>
            {
                try
                {
                    using (var response = await _client.GetAsync(url))
                    {
                        _text = await response.Content.ReadAsStringAsync();
                        if (!response.IsSuccessStatusCode)
                            _error = (int)response.StatusCode + " " + response.ReasonPhrase;
                    }
                }
                catch (Exception e)
                {
                    _error = e.Message;
                }
                _done = true;
            });
        }
    }
}

// Stand-in for UnityEngine.Networking.UnityWebRequest: a real HTTP POST through System.Net.Http.
// SendWebRequest gives an AsyncOperation; the player's loop waits for the answer (10 s at most)
// when a coroutine next looks at it.
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public string text { get; internal set; } = string.Empty;
    }

    public class UnityWebRequest : IDisposable
    {
        public enum Result { InProgress, Success, ConnectionError, ProtocolError }

        private static readonly HttpClient _client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        private readonly string _url;
        private readonly string _postData;
        private readonly string _contentType;

        public Result result { get; private set; } = Result.InProgress;
        public string error { get; private set; }
        public DownloadHandler downloadHandler { get; } = new DownloadHandler();

        private UnityWebRequest(string inUrl, string inPostData, string inContentType)
        {
            _url = inUrl;
            _postData = inPostData;
            _contentType = inContentType;
        }

        public static UnityWebRequest Post(string inUrl, string inPostData, string inContentType)
        {
            return new UnityWebRequest(inUrl, inPostData, inContentType);
        }

        public AsyncOperation SendWebRequest()
        {
            return new WebRequestOperation(Task.Run(Send));
        }

        private async Task Send()
        {
            try
            {
                using (HttpResponseMessage tempResponse = await _client.PostAsync(_url, new StringContent(_postData, Encoding.UTF8, _contentType)))
                {
                    downloadHandler.text = await tempResponse.Content.ReadAsStringAsync();
                    result = tempResponse.IsSuccessStatusCode ? Result.Success : Result.ProtocolError;
                    if (!tempResponse.IsSuccessStatusCode) error = "HTTP " + (int)tempResponse.StatusCode;
                }
            }
            catch (Exception tempException)
            {
                result = Result.ConnectionError;
                error = tempException.Message;
            }
        }

        public void Dispose() { }

        private class WebRequestOperation : AsyncOperation
        {
            private readonly Task _task;
            public WebRequestOperation(Task inTask) { _task = inTask; }
            /// <summary>
            /// Unity's isDone never blocks. This getter waits up to 11 s for the request and then
            /// reports done even if it has not finished, so result may still read InProgress.
            /// </summary>
            public override bool isDone { get { _task.Wait(TimeSpan.FromSeconds(11)); return true; } }
        }
    }
}

// Stand-in for the Unity engine: UnityWebRequest (handing on to HttpClient) and JsonUtility
// (handing on to Newtonsoft.Json).
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class JsonUtility
    {
        public static T FromJson<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }
    }
}

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public string text { get; internal set; }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        private volatile bool _isDone;

        public override bool isDone { get { return _isDone; } internal set { _isDone = value; } }
    }

    public class UnityWebRequest : IDisposable
    {
        public enum Result
        {
            InProgress,
            Success,
            ConnectionError,
            ProtocolError,
            DataProcessingError
        }

        private static readonly HttpClient Client = new HttpClient();

        private UnityWebRequest(string url)
        {
            this.url = url;
        }

        public string url { get; }

        public DownloadHandler downloadHandler { get; } = new DownloadHandler();

        public Result result { get; private set; } = Result.InProgress;

        public string error { get; private set; }

        public static UnityWebRequest Get(string uri)
        {
            return new UnityWebRequest(uri);
        }

        /// <summary>The request runs in the background; yield the operation to wait for it.</summary>
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            var operation = new UnityWebRequestAsyncOperation();
            Task.Run(async () =>
            {
                try
                {
                    using (var response = await Client.GetAsync(url))
                    {
                        downloadHandler.text = await response.Content.ReadAsStringAsync();
                        result = response.IsSuccessStatusCode ? Result.Success : Result.ProtocolError;
                        error = response.IsSuccessStatusCode ? null : $"HTTP/1.1 {(int)response.StatusCode} {response.ReasonPhrase}";
                    }
                }
                catch (Exception exception)
                {
                    result = Result.ConnectionError;
                    error = exception.Message;
                }
                operation.isDone = true;
            });
            return operation;
        }

        public void Dispose()
        {
        }
    }
}

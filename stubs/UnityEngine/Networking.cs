// Stand-in for UnityEngine.Networking: UnityWebRequest does the real HTTP request (HttpClient);
// texture and asset-bundle handlers read what was downloaded.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        static readonly HttpClient http = new HttpClient();
        readonly string url, method;
        readonly byte[] body;
        readonly Dictionary<string, string> headers = new Dictionary<string, string>();
        Task task;

        public DownloadHandler downloadHandler;
        public string error;
        public bool isNetworkError, isHttpError;

        public UnityWebRequest(string url, string method, DownloadHandler downloadHandler, byte[] body)
        {
            this.url = url;
            this.method = method;
            this.downloadHandler = downloadHandler;
            this.body = body;
        }

        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri, "GET", new DownloadHandler(), null);

        public void SetRequestHeader(string name, string value) => headers[name] = value;

        public bool isDone => task != null && task.IsCompleted;
        /// <summary>
        /// Progress jumps from 0 straight to 1 when the task ends, unlike Unity, which reports the
        /// fraction received so far.
        /// </summary>
        public float downloadProgress => isDone ? 1 : 0;

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            task = Run();
            Engine.requests.Add(task);
            return new UnityWebRequestAsyncOperation { webRequest = this };
        }

        public AsyncOperation Send() => SendWebRequest();

        async Task Run()
        {
            try
            {
                var message = new HttpRequestMessage(new HttpMethod(method), url);
                if (body != null)
                {
                    message.Content = new ByteArrayContent(body);
                    message.Content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
                }
                // A Content-Type header set through SetRequestHeader is dropped, and any body is
                // always sent as application/json, unlike Unity, which sends the content type it
                // was given.
                foreach (var h in headers)
                    if (h.Key != "Content-Type") message.Headers.TryAddWithoutValidation(h.Key, h.Value);
                var response = await http.SendAsync(message);
                downloadHandler.data = await response.Content.ReadAsByteArrayAsync();
                if (!response.IsSuccessStatusCode)
                {
                    isHttpError = true;
                    error = "HTTP/1.1 " + (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                isNetworkError = true;
                error = e.Message;
            }
        }

        public void Dispose() { }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        public UnityWebRequest webRequest;
        public override bool isDone => webRequest.isDone;
    }

    public class DownloadHandler
    {
        public byte[] data = new byte[0];
        public string text => Encoding.UTF8.GetString(data);
    }

    public class DownloadHandlerTexture : DownloadHandler
    {
        public Texture2D texture
        {
            get
            {
                var tex = new Texture2D(2, 2);
                tex.LoadImage(data);
                return tex;
            }
        }

        public static Texture2D GetContent(UnityWebRequest www) =>
            (www.downloadHandler as DownloadHandlerTexture ?? throw new InvalidOperationException("The request has no DownloadHandlerTexture")).texture;
    }

    public class DownloadHandlerAssetBundle : DownloadHandler
    {
        public static AssetBundle GetContent(UnityWebRequest www) =>
            new AssetBundle((www.downloadHandler as DownloadHandlerAssetBundle ?? throw new InvalidOperationException("The request has no DownloadHandlerAssetBundle")).data);
    }

    public static class UnityWebRequestTexture
    {
        public static UnityWebRequest GetTexture(string uri) => new UnityWebRequest(uri, "GET", new DownloadHandlerTexture(), null);
    }

    public static class UnityWebRequestAssetBundle
    {
        /// <summary>
        /// version and crc are ignored here, so nothing is cached or checked, unlike Unity.
        /// </summary>
        public static UnityWebRequest GetAssetBundle(string uri, uint version, uint crc) => new UnityWebRequest(uri, "GET", new DownloadHandlerAssetBundle(), null);
    }
}

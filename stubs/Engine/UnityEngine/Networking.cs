// Stand-in for the Unity engine's web requests, UnityWebRequest and WWW (the engine is a host these
// machines lack). They hand on to System.Net.Http.HttpClient for real; file:// urls read the file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class DownloadHandler : IDisposable
    {
        internal byte[] m_Data;

        public byte[] data { get { return m_Data; } }

        public string text { get { return m_Data == null ? null : Encoding.UTF8.GetString(m_Data); } }

        public bool isDone { get; internal set; }

        /// <summary>
        /// Dispose does nothing in this stub, unlike Unity, which frees the handler's native
        /// memory.
        /// </summary>
        public void Dispose() { }
    }

    public sealed class DownloadHandlerBuffer : DownloadHandler
    {
    }

    public sealed class DownloadHandlerTexture : DownloadHandler
    {
        public Texture2D texture
        {
            get
            {
                var t = new Texture2D(2, 2);
                t.LoadImage(m_Data);
                return t;
            }
        }

        public static Texture2D GetContent(UnityWebRequest www) { return ((DownloadHandlerTexture)www.downloadHandler).texture; }
    }

    public class UploadHandler : IDisposable
    {
        internal byte[] m_Data;

        public byte[] data { get { return m_Data; } }

        public string contentType { get; set; }

        public void Dispose() { }
    }

    public sealed class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data) { m_Data = data; }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        public UnityWebRequest webRequest { get; internal set; }
    }

    public class UnityWebRequest : IDisposable
    {
        public const string kHttpVerbGET = "GET";
        public const string kHttpVerbHEAD = "HEAD";
        public const string kHttpVerbPOST = "POST";
        public const string kHttpVerbPUT = "PUT";
        public const string kHttpVerbDELETE = "DELETE";

        static readonly HttpClient s_Client = new HttpClient();

        readonly Dictionary<string, string> m_RequestHeaders = new Dictionary<string, string>();
        Dictionary<string, string> m_ResponseHeaders = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        UnityWebRequestAsyncOperation m_Operation;

        public UnityWebRequest() { }

        public UnityWebRequest(string url) { this.url = url; method = kHttpVerbGET; }

        public UnityWebRequest(string url, string method)
        {
            this.url = url;
            this.method = method;
        }

        public UnityWebRequest(string url, string method, DownloadHandler downloadHandler, UploadHandler uploadHandler)
        {
            this.url = url;
            this.method = method;
            this.downloadHandler = downloadHandler;
            this.uploadHandler = uploadHandler;
        }

        public string url { get; set; }
        public Uri uri { get { return new Uri(url); } set { url = value.ToString(); } }
        public string method { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        public UploadHandler uploadHandler { get; set; }
        public int timeout { get; set; }
        public long responseCode { get; private set; }
        public string error { get; private set; }
        public bool isDone { get; private set; }
        public bool isNetworkError { get; private set; }
        public bool isHttpError { get { return responseCode >= 400; } }
        public Result result { get; private set; }
        /// <summary>
        /// Progress jumps from 0 to 1 when the request ends here, whereas Unity reports the
        /// fraction received so far.
        /// </summary>
        public float downloadProgress { get { return isDone ? 1f : 0f; } }
        public float uploadProgress { get { return isDone ? 1f : 0f; } }
        public ulong downloadedBytes { get { return downloadHandler != null && downloadHandler.data != null ? (ulong)downloadHandler.data.Length : 0; } }
        public bool chunkedTransfer { get; set; }
        public bool disposeDownloadHandlerOnDispose { get; set; }

        public enum Result
        {
            InProgress = 0,
            Success = 1,
            ConnectionError = 2,
            ProtocolError = 3,
            DataProcessingError = 4
        }

        public static UnityWebRequest Get(string uri) { return new UnityWebRequest(uri, kHttpVerbGET, new DownloadHandlerBuffer(), null); }

        public static UnityWebRequest Head(string uri) { return new UnityWebRequest(uri, kHttpVerbHEAD); }

        public static UnityWebRequest Delete(string uri) { return new UnityWebRequest(uri, kHttpVerbDELETE); }

        public static UnityWebRequest Put(string uri, byte[] bodyData)
        {
            return new UnityWebRequest(uri, kHttpVerbPUT, new DownloadHandlerBuffer(), new UploadHandlerRaw(bodyData));
        }

        public static UnityWebRequest Put(string uri, string bodyData) { return Put(uri, Encoding.UTF8.GetBytes(bodyData)); }

        public static UnityWebRequest Post(string uri, string postData)
        {
            var r = new UnityWebRequest(uri, kHttpVerbPOST, new DownloadHandlerBuffer(), new UploadHandlerRaw(Encoding.UTF8.GetBytes(postData)));
            r.uploadHandler.contentType = "application/x-www-form-urlencoded";
            return r;
        }

        public void SetRequestHeader(string name, string value) { m_RequestHeaders[name] = value; }

        public string GetRequestHeader(string name)
        {
            string v;
            return m_RequestHeaders.TryGetValue(name, out v) ? v : null;
        }

        public string GetResponseHeader(string name)
        {
            string v;
            return m_ResponseHeaders.TryGetValue(name, out v) ? v : null;
        }

        public Dictionary<string, string> GetResponseHeaders() { return new Dictionary<string, string>(m_ResponseHeaders); }

        // Runs on the thread pool; the operation reads done once the answer is in.
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            // A second send hands back the first operation here, whereas Unity throws an
            // InvalidOperationException.
            if (m_Operation != null) return m_Operation;
            m_Operation = new UnityWebRequestAsyncOperation { webRequest = this };
            Task.Run(() => Run());
            return m_Operation;
        }

        public UnityWebRequestAsyncOperation Send() { return SendWebRequest(); }

        async Task Run()
        {
            try
            {
                if (url != null && url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
                {
                    var path = new Uri(url).LocalPath;
                    if (File.Exists(path))
                    {
                        Deliver(File.ReadAllBytes(path));
                        responseCode = 200;
                    }
                    else
                    {
                        Fail("Cannot connect to destination host", Result.ConnectionError);
                    }
                }
                else
                {
                    var message = new HttpRequestMessage(new HttpMethod(method ?? kHttpVerbGET), url);
                    if (uploadHandler != null && uploadHandler.data != null)
                    {
                        message.Content = new ByteArrayContent(uploadHandler.data);
                        if (uploadHandler.contentType != null) message.Content.Headers.TryAddWithoutValidation("Content-Type", uploadHandler.contentType);
                    }
                    foreach (var h in m_RequestHeaders)
                    {
                        if (!message.Headers.TryAddWithoutValidation(h.Key, h.Value) && message.Content != null) message.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                    }
                    var cts = timeout > 0 ? new System.Threading.CancellationTokenSource(TimeSpan.FromSeconds(timeout)) : new System.Threading.CancellationTokenSource();
                    using (var response = await s_Client.SendAsync(message, cts.Token))
                    {
                        responseCode = (long)response.StatusCode;
                        var headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                        foreach (var h in response.Headers) headers[h.Key] = string.Join(", ", h.Value);
                        foreach (var h in response.Content.Headers) headers[h.Key] = string.Join(", ", h.Value);
                        m_ResponseHeaders = headers;
                        Deliver(await response.Content.ReadAsByteArrayAsync());
                        if (responseCode >= 400) Fail("HTTP/1.1 " + responseCode + " " + response.ReasonPhrase, Result.ProtocolError);
                    }
                }
                if (error == null) result = Result.Success;
            }
            catch (Exception e)
            {
                isNetworkError = true;
                Fail(e is TaskCanceledException ? "Request timeout" : "Cannot connect to destination host", Result.ConnectionError);
            }
            finally
            {
                isDone = true;
                m_Operation.isDone = true;
            }
        }

        void Deliver(byte[] body)
        {
            if (downloadHandler == null) return;
            downloadHandler.m_Data = body;
            downloadHandler.isDone = true;
        }

        void Fail(string message, Result kind)
        {
            error = message;
            result = kind;
        }

        /// <summary>
        /// Abort does nothing here, so the request runs on, unlike Unity, where it stops the
        /// request and ends it with an error.
        /// </summary>
        public void Abort() { }

        /// <summary>
        /// Dispose frees nothing here and does not look at disposeDownloadHandlerOnDispose, unlike
        /// Unity, which releases the request and, by that flag, its handlers.
        /// </summary>
        public void Dispose() { }
    }
}

namespace UnityEngine
{
    // The old download class: a yield instruction that waits for its request.
    public class WWW : CustomYieldInstruction, IDisposable
    {
        readonly Networking.UnityWebRequest m_Request;

        public WWW(string url)
        {
            this.url = url;
            m_Request = Networking.UnityWebRequest.Get(url);
            m_Request.SendWebRequest();
        }

        public string url { get; private set; }
        public bool isDone { get { return m_Request.isDone; } }
        public string error { get { return m_Request.isDone ? m_Request.error : null; } }
        public byte[] bytes { get { return m_Request.downloadHandler.data ?? new byte[0]; } }
        public string text { get { return m_Request.downloadHandler.text ?? ""; } }
        public float progress { get { return isDone ? 1f : 0f; } }
        public override bool keepWaiting { get { return !m_Request.isDone; } }

        public Texture2D texture
        {
            get
            {
                var t = new Texture2D(2, 2);
                t.LoadImage(bytes);
                t.name = url;
                return t;
            }
        }

        public void LoadImageIntoTexture(Texture2D tex) { tex.LoadImage(bytes); }

        /// <summary>
        /// Spaces become %20 here, whereas Unity's EscapeURL writes them as a plus sign.
        /// </summary>
        public static string EscapeURL(string s) { return Uri.EscapeDataString(s); }

        public void Dispose() { m_Request.Dispose(); }
    }
}

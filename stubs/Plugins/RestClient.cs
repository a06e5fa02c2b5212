// Stand-in for the Proyecto26 RestClient plug-in: it runs each request through UnityWebRequest in a coroutine
// and settles the promise on the main thread in a later frame; an HTTP or network error rejects it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using RSG;
using UnityEngine;
using UnityEngine.Networking;

namespace Proyecto26
{
    public class ResponseHelper
    {
        public string Text;
    }

    public static class RestClient
    {
        public static Dictionary<string, string> DefaultRequestHeaders = new Dictionary<string, string>();
        static MonoBehaviour host;

        public static IPromise<T> Get<T>(string url) => Send(url, "GET", null, JsonUtility.FromJson<T>);

        public static IPromise<ResponseHelper> Post(string url, object body) =>
            Send(url, "POST", JsonUtility.ToJson(body), text => new ResponseHelper { Text = text });

        static IPromise<T> Send<T>(string url, string method, string body, Func<string, T> read)
        {
            var promise = new Promise<T>();
            if (!host) host = new GameObject("RestClient").AddComponent<MonoBehaviour>();
            host.StartCoroutine(Request(url, method, body, read, promise));
            return promise;
        }

        static IEnumerator Request<T>(string url, string method, string body, Func<string, T> read, Promise<T> promise)
        {
            var request = new UnityWebRequest(url, method, new DownloadHandler(), body == null ? null : Encoding.UTF8.GetBytes(body));
            foreach (var h in DefaultRequestHeaders) request.SetRequestHeader(h.Key, h.Value);
            yield return request.SendWebRequest();
            T value = default;
            // Errors reject with a plain Exception holding only request.error; the plug-in rejects
            // with a RequestException that also carries the status code and response.
            Exception error = request.error == null ? null : new Exception(request.error);
            if (error == null)
            {
                try { value = read(request.downloadHandler.text); }
                catch (Exception e) { error = e; }
            }
            if (error == null) promise.Resolve(value);
            else promise.Reject(error);
        }
    }
}

namespace RSG
{
    public interface IPromise<T>
    {
        IPromise<T> Then(Action<T> onResolved);
        IPromise<T> Catch(Action<Exception> onRejected);
    }

    /// <summary>A promise with one continuation: an exception in Then rejects the promise Then returned;
    /// a rejection that reaches no Catch is logged.</summary>
    public class Promise<T> : IPromise<T>
    {
        Promise<T> next;
        Action<T> onResolved;
        Action<Exception> onRejected;

        public IPromise<T> Then(Action<T> onResolved)
        {
            this.onResolved = onResolved;
            return next = new Promise<T>();
        }

        /// <summary>
        /// Then and Catch share one next slot, so calling both on one promise leaves the first
        /// returned promise unsettled; RSG keeps every handler.
        /// </summary>
        public IPromise<T> Catch(Action<Exception> onRejected)
        {
            this.onRejected = onRejected;
            return next = new Promise<T>();
        }

        public void Resolve(T value)
        {
            try { onResolved?.Invoke(value); }
            catch (Exception e)
            {
                next?.Reject(e);
                if (next == null) Debug.LogException(e);
                return;
            }
            next?.Resolve(value);
        }

        public void Reject(Exception e)
        {
            if (onRejected != null) onRejected(e);
            else if (next != null) next.Reject(e);
            else Debug.LogException(e);
        }
    }
}

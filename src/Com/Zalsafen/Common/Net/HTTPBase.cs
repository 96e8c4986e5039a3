/*
 * Each public request method hands its work to a background thread, so the caller returns at once
 * and only that thread waits on the network. Start builds the request and adds a Cookie header
 * from the shared cookie table. It then sends the request, stores any Set-Cookie values back in
 * the table and fills a ResponseData. Results are never handed back on the worker: Finish queues a
 * callback, and it runs only when the owner calls FixedUpdate, so FixedUpdate must be called
 * regularly. The cookie table and the queue are both touched by workers and the main thread, so
 * each is locked.
 */
namespace Com.Zalsafen.Common.Net
{
    using Com.Zalsafen.Common.Data;
    using Com.Zalsafen.Common.Dto;
    using Com.Zalsafen.Common.JSON;
    using Com.Zalsafen.Common.Tool;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Net;
    using System.Net.Http;
    using System.Text;
    using System.Threading;

    /// <summary>
    /// HTTP on threads of their own: post, get, download and upload. Each request carries the
    /// client's cookies and gives up after TimeoutTime ms; its result is handed back on the main
    /// thread, in FixedUpdate.
    /// </summary>
    public class HTTPBase
    {
        public static NetSettings netSettings;

        /// <summary>
        /// Milliseconds a request may take.
        /// </summary>
        public int TimeoutTime = 30000;

        private YxClient client;
        /// <summary>
        /// Every read and write of this table takes its lock, because workers and the main thread
        /// use it at once.
        /// </summary>
        private Dictionary<string, string> cookies = new Dictionary<string, string>();
        /// <summary>
        /// Workers add to this queue and FixedUpdate empties it on the main thread.
        /// </summary>
        private Queue<System.Action> finished = new Queue<System.Action>();

        public HTTPBase(YxClient client)
        {
            this.client = client;
        }

        public void SetCookieVal(string key, string val)
        {
            lock (cookies)
            {
                cookies[key] = val;
            }
        }

        public string GetCookieVal(string key)
        {
            lock (cookies)
            {
                string val;
                cookies.TryGetValue(key, out val);
                return val;
            }
        }

        /// <summary>
        /// Posts the request's JSON text (application/json, UTF-8).
        /// </summary>
        public void PostDataThread(string url, JSONObject json, System.Action<ResponseData> callback)
        {
            // The JSON text is taken now, on the caller's thread, so later changes to the object
            // do not change what is posted.
            string body = json.SendDataJosn;
            Start(() =>
            {
                HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, url);
                request.Content = new StringContent(body, Encoding.UTF8, "application/json");
                return request;
            }, json, callback);
        }

        /// <summary>
        /// Gets the url with the request's fields as its query.
        /// </summary>
        public void GetDataThread(string url, JSONObject json, System.Action<ResponseData> callback)
        {
            StringBuilder query = new StringBuilder();
            foreach (System.Collections.DictionaryEntry entry in json.SendData)
            {
                // The first field starts the query with "?" unless the url already has one; e.g.
                // "a?x=1" with field k=v gives "a?x=1&k=v".
                query.Append(query.Length == 0 ? (url.Contains("?") ? "&" : "?") : "&");
                query.Append(Uri.EscapeDataString(entry.Key.ToString()));
                query.Append('=');
                // Each value is read as a string, empty when missing, and escaped like its key.
                query.Append(Uri.EscapeDataString(json.GetSend<string>(entry.Key, string.Empty)));
            }
            string fullUrl = url + query;
            Start(() => new HttpRequestMessage(HttpMethod.Get, fullUrl), json, callback);
        }

        /// <summary>
        /// Saves what the url gives to the file fileName; the callback gets data with obj the saved
        /// bytes (null when the download failed).
        /// </summary>
        public void DownloadFileThread(string url, string fileName, DownLoadCallBack callback, DownLoadData data)
        {
            Thread thread = new Thread(() =>
            {
                byte[] bytes = null;
                try
                {
                    using (HttpClient http = NewClient())
                    {
                        // Result blocks this background thread until the whole body arrives, and a
                        // failure surfaces as an exception caught below.
                        bytes = http.GetByteArrayAsync(url).Result;
                    }
                    string folder = Path.GetDirectoryName(fileName);
                    // Path.GetDirectoryName gives an empty string for a bare file name, and then
                    // no folder is created.
                    if (!string.IsNullOrEmpty(folder))
                    {
                        Directory.CreateDirectory(folder);
                    }
                    File.WriteAllBytes(fileName, bytes);
                }
                catch (Exception e)
                {
                    DebugTool.LogWarning("[HTTPBase.DownloadFileThread] ", url, " : ", e.Message);
                    // The bytes are cleared on any failure, a failed write after a good download
                    // included, so a null obj marks any failure.
                    bytes = null;
                }
                // The result goes through the queue, so data.obj is set and the callback runs on
                // the main thread. A null data is still passed to the callback.
                Finish(() =>
                {
                    if (data != null)
                    {
                        data.obj = bytes;
                    }
                    if (callback != null)
                    {
                        callback(data);
                    }
                });
            }) { IsBackground = true };
            thread.Start();
        }

        /// <summary>
        /// Uploads the file as the form field paramName; the answer goes into the dto's reply and,
        /// when it is a success, on to its callbacks.
        /// </summary>
        public void UploadFileThread(string url, string paramName, string file, string contentType, BaseDto dto)
        {
            // The file is read inside the request builder, on the worker, so a missing file ends
            // in Start's catch like a failed request.
            Start(() =>
            {
                MultipartFormDataContent form = new MultipartFormDataContent();
                ByteArrayContent content = new ByteArrayContent(File.ReadAllBytes(file));
                if (!string.IsNullOrEmpty(contentType))
                {
                    content.Headers.TryAddWithoutValidation("Content-Type", contentType);
                }
                form.Add(content, paramName, Path.GetFileName(file));
                HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, url);
                request.Content = form;
                return request;
            }, dto.resposeJSON, (ResponseData data) =>
            {
                // A reply object is created when the dto has none, so the parse below has
                // somewhere to go.
                if (dto.resposeJSON == null)
                {
                    dto.resposeJSON = new JSONObject();
                }
                if (data.status == HttpStatusCode.OK)
                {
                    // Only a 200 answer is parsed. Other statuses and failures (status 0) leave
                    // the reply as it was.
                    dto.resposeJSON.ParseRecdJosn(data.resp);
                }
                // A file unread or a failed upload has no reply of success.
                if (dto.IsSuccess)
                {
                    dto.ExecuteNetResponseCallback();
                    dto.ExecuteUICallback();
                }
            });
        }

        private void Start(Func<HttpRequestMessage> newRequest, JSONObject json, System.Action<ResponseData> callback)
        {
            // TimeoutTime is read now, so changing it later does not affect requests already
            // started.
            int timeout = TimeoutTime;
            Thread thread = new Thread(() =>
            {
                ResponseData data = new ResponseData();
                data.sendJson = json;
                try
                {
                    // The request is built inside the try, so errors while building it become a
                    // failed response rather than an unhandled exception on the worker.
                    HttpRequestMessage request = newRequest();
                    using (HttpClient http = NewClient())
                    {
                        http.Timeout = TimeSpan.FromMilliseconds(timeout);
                        string cookie = CookieHeader();
                        // An empty table means no Cookie header is sent at all.
                        if (cookie.Length > 0)
                        {
                            request.Headers.TryAddWithoutValidation("Cookie", cookie);
                        }
                        // Errors from Result come wrapped in an AggregateException, which is why
                        // the catch takes the InnerException when there is one.
                        HttpResponseMessage response = http.SendAsync(request).Result;
                        IEnumerable<string> setCookies;
                        // Set-Cookie is read on any status, before the body.
                        if (response.Headers.TryGetValues("Set-Cookie", out setCookies))
                        {
                            ReadSetCookies(setCookies);
                        }
                        data.status = response.StatusCode;
                        data.resp = response.Content.ReadAsStringAsync().Result;
                    }
                }
                catch (Exception e)
                {
                    Exception inner = e.InnerException ?? e;
                    // Status 0 is no real HTTP status, so it never equals OK and callers treat the
                    // request as failed. respError carries the message.
                    data.status = 0;
                    data.respError = inner.Message;
                    DebugTool.LogWarning("[HTTPBase] request failed : ", inner.Message);
                }
                // Whether the request worked or failed, one callback is queued.
                Finish(() => callback(data));
            }) { IsBackground = true };
            thread.Start();
        }

        private static HttpClient NewClient()
        {
            HttpClientHandler handler = new HttpClientHandler();
            // The handler's own cookie store is off, so the cookies sent are only the ones this
            // class writes into the header.
            handler.UseCookies = false;
            return new HttpClient(handler);
        }

        private string CookieHeader()
        {
            StringBuilder sb = new StringBuilder();
            lock (cookies)
            {
                foreach (KeyValuePair<string, string> pair in cookies)
                {
                    if (sb.Length > 0)
                    {
                        sb.Append("; ");
                    }
                    // Values are percent-escaped here and unescaped in ReadSetCookies, so a value
                    // survives the round trip; e.g. "a b" is sent as key=a%20b.
                    sb.Append(pair.Key).Append('=').Append(Uri.EscapeDataString(pair.Value ?? string.Empty));
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Cookies the server sets are kept and sent back.
        /// </summary>
        private void ReadSetCookies(IEnumerable<string> setCookies)
        {
            foreach (string setCookie in setCookies)
            {
                // Only the part before the first ';' counts; e.g. "sid=ab%3D; Path=/" is stored as
                // key "sid" with value "ab=".
                string pair = setCookie.Split(';')[0];
                int idx = pair.IndexOf('=');
                // idx > 0 skips entries with no '=' or with an empty name.
                if (idx > 0)
                {
                    SetCookieVal(pair.Substring(0, idx).Trim(), Uri.UnescapeDataString(pair.Substring(idx + 1).Trim()));
                }
            }
        }

        private void Finish(System.Action action)
        {
            // Workers call this concurrently with FixedUpdate draining the queue, hence the lock.
            lock (finished)
            {
                finished.Enqueue(action);
            }
        }

        /// <summary>
        /// Hands the finished requests back to their callbacks, on the calling (main) thread.
        /// </summary>
        public void FixedUpdate()
        {
            while (true)
            {
                System.Action action;
                // Only the dequeue is locked and the action runs outside the lock, so a callback
                // can start a new request. If that result is queued before the queue runs empty,
                // this same loop delivers it.
                lock (finished)
                {
                    if (finished.Count == 0)
                    {
                        return;
                    }
                    action = finished.Dequeue();
                }
                action();
            }
        }

        /// <summary>
        /// Forgets the session: its cookies and the answers not yet handed back.
        /// </summary>
        public void LogoutGC()
        {
            lock (cookies)
            {
                cookies.Clear();
            }
            // Requests still running when this is called queue their results later, and
            // FixedUpdate then delivers them.
            lock (finished)
            {
                finished.Clear();
            }
        }
    }
}

/*
 * Sends one request on a shared client and fills a WebData with the reply body or the exception
 * message. It then hands that WebData to the callback after the try, so the callback runs once
 * whatever happens.
 */
using System;
using System.Threading;

namespace SDK.Scripts.Utils
{
    /// <summary>
    /// HTTP requests whose callback runs on the main thread (through Common's queue).
    /// </summary>
    public static class HttpClient
    {
        public class WebData
        {
            public bool isSuccess;
            /// <summary>
            /// The response body, or the error text.
            /// </summary>
            public string msg;
        }

        private static readonly System.Net.Http.HttpClient _client = new System.Net.Http.HttpClient();

        /// <param name="flag">kept for the callers; not used</param>
        public static async void Request(string url, string postData, Action<WebData> cb, string method, bool flag, int timeoutSec)
        {
            WebData data = new WebData();
            try
            {
                var request = new System.Net.Http.HttpRequestMessage(new System.Net.Http.HttpMethod(method), url);
                if (!string.IsNullOrEmpty(postData))
                    request.Content = new System.Net.Http.StringContent(postData);
                // One token bounds both the send and the body read; a timeout throws into the
                // catch.
                using (var cts = new CancellationTokenSource(TimeSpan.FromSeconds(timeoutSec)))
                using (var response = await _client.SendAsync(request, cts.Token).ConfigureAwait(false))
                {
                    data.msg = await response.Content.ReadAsStringAsync(cts.Token).ConfigureAwait(false);
                    // A non-success status keeps its body in msg but leaves isSuccess false, as
                    // does any exception.
                    data.isSuccess = response.IsSuccessStatusCode;
                }
            }
            catch (Exception e)
            {
                data.msg = e.Message;
            }
            // After ConfigureAwait(false) this line may run on a pool thread.
            Common.ChildThreadCall(() => cb(data));
        }
    }
}

// Replacement for the HTTP.Request client (the UnityHTTP plug-in) that Net/HttpMgr sends through:
// a real request over HttpClient, sent in the background (the frame loop waits for it); isDone turns
// true when the answer is in.
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;

namespace HTTP
{
    public class Request
    {
        static readonly HttpClient s_client = new HttpClient { Timeout = Timeout.InfiniteTimeSpan };

        public string method = "GET";
        public string uri;
        /// <summary>Seconds before the request gives up with an exception.</summary>
        public float timeout;
        public byte[] bytes;
        public Response response;
        public Exception exception;
        volatile bool m_done;

        public bool isDone { get { return m_done; } }

        public Request(string method, string uri)
        {
            this.method = method;
            this.uri = uri;
        }

        /// <summary>A POST of the form's fields, url-encoded.</summary>
        public Request(string uri, WWWForm form)
        {
            this.method = "POST";
            this.uri = uri;
            this.bytes = form.data;
        }

        public void Send()
        {
            m_done = false;
            exception = null;
            response = null;
            FrameLoop.AddPending(Task.Run(SendAsync));
        }

        async Task SendAsync()
        {
            Response answer = new Response();
            try
            {
                var message = new HttpRequestMessage(new HttpMethod(method.ToUpperInvariant()), uri);
                if (bytes != null && message.Method != HttpMethod.Get)
                {
                    message.Content = new ByteArrayContent(bytes);
                    message.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
                }
                using (var cancel = timeout > 0 ? new CancellationTokenSource(TimeSpan.FromSeconds(timeout)) : new CancellationTokenSource())
                using (HttpResponseMessage reply = await s_client.SendAsync(message, cancel.Token))
                {
                    answer.status = (int)reply.StatusCode;
                    answer.bytes = await reply.Content.ReadAsByteArrayAsync(cancel.Token);
                }
            }
            catch (Exception e)
            {
                exception = e is OperationCanceledException ? new TimeoutException("Request timed out: " + uri, e) : e;
            }
            response = answer;
            m_done = true;
        }
    }
}

/*
 * Each request runs as a coroutine on the injected runner, which waits for the engine's WWW to
 * finish before answering. Get and Post both end in Send, which hands back an HttpCancelable at
 * once, before any answer. When the request finishes, the delegate gets a status code read from
 * the response headers, or a fallback from the error text, unless the request was canceled first.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using BravoNor.Engine.Utilities;
using UnityEngine;

namespace BravoNor.Multiplayer.Networking
{
    /// <summary>
    /// Sends through the engine's WWW on a coroutine, so the delegate runs on the main thread.
    /// </summary>
    public class UnityHttp : IHttp
    {
        private readonly IRoutineRunner RoutineRunner;

        public UnityHttp(IRoutineRunner routineRunner)
        {
            RoutineRunner = routineRunner;
        }

        public Cancelable Get(string url, HttpResponseDelegate responseDelegate)
        {
            return Get(url, responseDelegate, null);
        }

        public Cancelable Get(string url, HttpResponseDelegate responseDelegate, Dictionary<string, string> headers)
        {
            // A null headers argument becomes an empty dictionary, and passing no body data makes
            // WWW send a GET.
            return Send(new WWW(url, null, headers ?? new Dictionary<string, string>()), responseDelegate);
        }

        public Cancelable Post(string url, string body, HttpResponseDelegate responseDelegate)
        {
            return Post(url, body, responseDelegate, null);
        }

        public Cancelable Post(string url, string body, HttpResponseDelegate responseDelegate, Dictionary<string, string> headers)
        {
            // A null body is sent as an empty UTF-8 byte array rather than as null.
            return Send(new WWW(url, Encoding.UTF8.GetBytes(body ?? string.Empty), headers ?? new Dictionary<string, string>()), responseDelegate);
        }

        private Cancelable Send(WWW www, HttpResponseDelegate responseDelegate)
        {
            var cancelable = new HttpCancelable();
            RoutineRunner.StartCoroutine(WaitForResponse(www, responseDelegate, cancelable));
            return cancelable;
        }

        private static IEnumerator WaitForResponse(WWW www, HttpResponseDelegate responseDelegate, HttpCancelable cancelable)
        {
            yield return www;
            // Canceling only keeps the delegate from running; the request itself still runs to the
            // end.
            if (!cancelable.IsCanceled)
            {
                responseDelegate(GetStatusCode(www), www.text);
            }
        }

        /// <summary>
        /// WWW reports the status only as the "HTTP/1.1 200 OK" status line; a file read has none
        /// and counts as 200 when it succeeded, and no answer at all is 0.
        /// </summary>
        private static int GetStatusCode(WWW www)
        {
            string statusLine;
            int code;
            if (www.responseHeaders.TryGetValue("STATUS", out statusLine))
            {
                // For example, "HTTP/1.1 404 Not Found" splits so that parts[1] is "404", giving
                // 404.
                string[] parts = statusLine.Split(' ');
                if (parts.Length > 1 && int.TryParse(parts[1], out code))
                {
                    return code;
                }
            }
            // With no usable status line, an empty error counts as 200 and any error text as 0.
            return string.IsNullOrEmpty(www.error) ? 200 : 0;
        }
    }
}

/*
 * Implements IHttp on a shared HttpClient. Each Get and Post overload builds an HttpRequestMessage
 * and passes it to Send. Send copies the headers, starts SendAsync without awaiting it and returns
 * an HttpCancelable at once. SendAsync waits for the answer off the main thread and turns any
 * exception into code 0, with the exception message as the text. It then routes the delegate call
 * to the main thread, where a canceled handle suppresses it.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using BravoNor.Engine.Utilities;

namespace BravoNor.Multiplayer.Networking
{
    /// <summary>
    /// Sends through System.Net.Http, off the engine; the answer is routed to the main thread, so
    /// the action router must have been initialized.
    /// </summary>
    public class NotUnityHttp : IHttp
    {
        /// <summary>
        /// One static client serves all instances, so connections are reused rather than opened for
        /// each request.
        /// </summary>
        private static readonly HttpClient Client = new HttpClient();

        private readonly IActionRouter ActionRouter;

        public NotUnityHttp(IActionRouter actionRouter)
        {
            ActionRouter = actionRouter;
        }

        public Cancelable Get(string url, HttpResponseDelegate responseDelegate)
        {
            return Get(url, responseDelegate, null);
        }

        public Cancelable Get(string url, HttpResponseDelegate responseDelegate, Dictionary<string, string> headers)
        {
            return Send(new HttpRequestMessage(HttpMethod.Get, url), headers, responseDelegate);
        }

        public Cancelable Post(string url, string body, HttpResponseDelegate responseDelegate)
        {
            return Post(url, body, responseDelegate, null);
        }

        public Cancelable Post(string url, string body, HttpResponseDelegate responseDelegate, Dictionary<string, string> headers)
        {
            // A null body is sent as empty UTF-8 text.
            var message = new HttpRequestMessage(HttpMethod.Post, url) { Content = new StringContent(body ?? string.Empty, Encoding.UTF8) };
            return Send(message, headers, responseDelegate);
        }

        private Cancelable Send(HttpRequestMessage message, Dictionary<string, string> headers, HttpResponseDelegate responseDelegate)
        {
            var cancelable = new HttpCancelable();
            if (headers != null)
            {
                foreach (KeyValuePair<string, string> header in headers)
                {
                    // Content headers such as Content-Type are refused by the request headers.
                    if (!message.Headers.TryAddWithoutValidation(header.Key, header.Value) && message.Content != null)
                    {
                        // Removing first makes the given value replace the Content-Type that
                        // StringContent sets by default, rather than adding a second one.
                        message.Content.Headers.Remove(header.Key);
                        message.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
                    }
                }
            }
            // This is not awaited, so the caller gets the handle at once and the answer arrives
            // through the delegate.
            SendAsync(message, responseDelegate, cancelable);
            return cancelable;
        }

        private async void SendAsync(HttpRequestMessage message, HttpResponseDelegate responseDelegate, HttpCancelable cancelable)
        {
            int code;
            string text;
            try
            {
                // ConfigureAwait(false) lets the continuation run on any thread. The delegate is
                // moved back to the main thread below.
                using (HttpResponseMessage response = await Client.SendAsync(message).ConfigureAwait(false))
                {
                    // Error status codes do not throw here. They reach the delegate with their
                    // body like any other answer.
                    code = (int)response.StatusCode;
                    text = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                }
            }
            catch (Exception e)
            {
                // Code 0 marks that no answer came, as IHttp promises its callers.
                code = 0;
                text = e.Message;
            }
            finally
            {
                // The message is disposed whether or not sending threw.
                message.Dispose();
            }
            ActionRouter.RouteActionToMainThread(() =>
            {
                // Cancel only suppresses the delegate, and the request itself still runs to
                // completion.
                if (!cancelable.IsCanceled)
                {
                    responseDelegate(code, text);
                }
            });
        }
    }
}

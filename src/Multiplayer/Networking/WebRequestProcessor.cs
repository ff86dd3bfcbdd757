/*
 * Sends each request through a new IHttp client and sorts the answer by status code: 2xx goes to
 * the success handler; 0 or 5xx goes to a coroutine that waits RetryWaitTimeSeconds and sends
 * again with one fewer retry left; anything else goes straight to the error handler. The same
 * WebRequest object is reused across tries. Error bodies are read as JSON when they parse, and
 * otherwise the raw text becomes the detail.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BravoNor.Engine;
using BravoNor.Engine.Dtos;
using BravoNor.Engine.Utilities;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace BravoNor.Multiplayer.Networking
{
    /// <summary>
    /// Sends a WebRequest and hands a 2xx answer's body to its success handler. Any other answer
    /// becomes a ServerErrorResponseDto read from the server's JSON error body; no answer and 5xx
    /// answers are first retried as the request allows.
    /// </summary>
    public class WebRequestProcessor
    {
        [Inject]
        public HttpFactory HttpFactory { private get; set; }

        [Inject]
        public IRoutineRunner RoutineRunner { private get; set; }

        [Inject]
        public ChannelLogger ChannelLogger { private get; set; }

        public virtual void Process(WebRequest request)
        {
            Send(request, request.RetryCount);
        }

        private void Send(WebRequest request, int retriesLeft)
        {
            // Headers are gathered at each send, so a retry carries the current auth token.
            var headers = new Dictionary<string, string>();
            foreach (WebRequestHeaderProvider headerProvider in request.HeaderProviders)
            {
                headerProvider.AddHeaders(headers);
            }

            // DontUseUnity picks the non-Unity HTTP client, and a new client is created for every
            // send, retries included.
            IHttp http = request.DontUseUnity ? HttpFactory.CreateWithoutUsingUnity() : HttpFactory.CreateUsingOnlyUnity();
            HttpResponseDelegate onResponse = (code, text) => HandleResponse(request, retriesLeft, code, text);
            if (request.IsPost)
            {
                // Set after the providers have run, so a provider's Content-Type value is replaced
                // on every POST.
                headers["Content-Type"] = "application/json";
                http.Post(request.Url, request.RequestBody, onResponse, headers);
            }
            else
            {
                http.Get(request.Url, onResponse, headers);
            }
        }

        private void HandleResponse(WebRequest request, int retriesLeft, int code, string text)
        {
            if (code >= 200 && code < 300)
            {
                request.ResponseHandler.HandleSuccessResponse(text);
                return;
            }

            // Trace with RetryCount 2: a first 503 retries with 1 left and a second with 0 left,
            // so a third 503 goes to the error handler after three sends. Codes such as 401 or 404
            // are never retried.
            if (retriesLeft > 0 && (code == 0 || code >= 500))
            {
                ChannelLogger.LogWarning(LogChannels.NET, $"[WebRequestProcessor] {request.Url} answered {code}, retrying");
                // The decremented count is bound now and carried through the wait into the next
                // Send.
                RoutineRunner.StartCoroutine(RetryAfterWait(request, retriesLeft - 1));
                return;
            }

            request.ResponseHandler.HandleErrorResponse(CreateErrorDto(request.Url, code, text));
        }

        private IEnumerator RetryAfterWait(WebRequest request, int retriesLeft)
        {
            yield return new WaitForSeconds(request.RetryWaitTimeSeconds);
            Send(request, retriesLeft);
        }

        private static ServerErrorResponseDto CreateErrorDto(string url, int code, string text)
        {
            var errorDto = new ServerErrorResponseDto { RequestedUrl = url, StatusCode = code, ErrorDetail = text };
            JObject body;
            try
            {
                // A null body is parsed as empty text, which throws a JsonException, so the error
                // keeps a null ErrorDetail.
                body = JObject.Parse(text ?? string.Empty);
            }
            catch (JsonException)
            {
                // Not a JSON error body, so the text itself is the detail.
                return errorDto;
            }

            ServerErrorResponseDto.ErrorCodes errorCode;
            // A missing or unrecognized ErrorCode leaves errorCode at the enum default, because
            // TryParse's result is not checked.
            Enum.TryParse((string)body.GetValue("ErrorCode", StringComparison.OrdinalIgnoreCase), true, out errorCode);
            errorDto.ErrorCode = errorCode;
            // Missing fields come back null, so a JSON body without ErrorDetail replaces the raw
            // text with null.
            errorDto.ErrorDetail = (string)body.GetValue("ErrorDetail", StringComparison.OrdinalIgnoreCase);
            errorDto.ErrorDebug = (string)body.GetValue("ErrorDebug", StringComparison.OrdinalIgnoreCase);
            return errorDto;
        }
    }
}

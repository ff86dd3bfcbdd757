/*
 * Turns a URL, an optional body and two callbacks into a WebRequest whose ResponseHandler passes
 * the answer text to the caller. The JSON variants wrap the success callback in a parser, so a
 * body that will not deserialize reaches the same error callback the processor uses for failed
 * calls. The header helpers add providers rather than values, and the processor runs them at each
 * send. The caller builds a request, adds its headers, then passes it to
 * WebRequestProcessor.Process, as PvpMessagePoller does.
 */
using System;
using System.Collections.Generic;
using BravoNor.Engine.Dtos;
using BravoNor.Multiplayer.Config;
using BravoNor.Multiplayer.Identity;
using Newtonsoft.Json;

namespace BravoNor.Multiplayer.Networking
{
    /// <summary>
    /// Builds the game's server requests: bodies and answers are JSON, and an answer that does not
    /// parse as the expected type reaches the error callback. Requests are sent by
    /// WebRequestProcessor.
    /// </summary>
    public class WebRequestFactory
    {
        /// <summary>
        /// HeaderProvider writes by name into the header dictionary, so adding the same header
        /// twice leaves one entry holding the last value.
        /// </summary>
        public const string AUTH_TOKEN_HEADER = "X-Pvzh-Auth-Token";
        public const string CLIENT_VERSION_HEADER = "X-Pvzh-Client-Version";

        [Inject]
        public AuthTokenProvider AuthTokenProvider { private get; set; }

        [Inject]
        public BuildInfoProvider BuildInfoProvider { private get; set; }

        /// <summary>
        /// The raw body string goes to onSuccess unparsed.
        /// </summary>
        public virtual WebRequest CreateStringGetRequest(string url, Action<string> onSuccess, Action<ServerErrorResponseDto> onError)
        {
            return Create(url, false, string.Empty, onSuccess, onError);
        }

        public virtual WebRequest CreateStringPostRequest(string url, Action onSuccess, Action<ServerErrorResponseDto> onError)
        {
            // The answer body is dropped; onSuccess only learns that a 2xx came back.
            return Create(url, true, string.Empty, text => onSuccess(), onError);
        }

        public virtual WebRequest CreateSerializedJsonGetRequest<TResponse>(string url, Action<TResponse> onSuccess, Action<ServerErrorResponseDto> onError)
        {
            return Create(url, false, string.Empty, ParseJson(url, onSuccess, onError), onError);
        }

        public virtual WebRequest CreateSerializedJsonPostRequest<TResponse>(string url, Action<TResponse> onSuccess, Action<ServerErrorResponseDto> onError)
        {
            return Create(url, true, string.Empty, ParseJson(url, onSuccess, onError), onError);
        }

        public virtual WebRequest CreateSerializedJsonPostRequest<TRequest, TResponse>(string url, TRequest body, Action<TResponse> onSuccess, Action<ServerErrorResponseDto> onError)
        {
            // The body is serialized here, once, so every retry sends the same text even if the
            // object changes afterwards.
            return Create(url, true, JsonConvert.SerializeObject(body), ParseJson(url, onSuccess, onError), onError);
        }

        /// <summary>
        /// The token is read when the request is sent, so a retry carries the current one.
        /// </summary>
        public virtual void AddAuthTokenHeaders(WebRequest request)
        {
            request.HeaderProviders.Add(new HeaderProvider(AUTH_TOKEN_HEADER, AuthTokenProvider.GetCurrentAuthToken));
        }

        public virtual void AddVersionsHeaders(WebRequest request)
        {
            // Like the auth header, the build version is read through a delegate at each send.
            request.HeaderProviders.Add(new HeaderProvider(CLIENT_VERSION_HEADER, BuildInfoProvider.GetBuildVersion));
        }

        /// <summary>
        /// All five builders end here, and RetryCount and RetryWaitTimeSeconds keep the WebRequest
        /// defaults.
        /// </summary>
        private static WebRequest Create(string url, bool isPost, string body, Action<string> onSuccess, Action<ServerErrorResponseDto> onError)
        {
            return new WebRequest
            {
                Url = url,
                IsPost = isPost,
                RequestBody = body,
                ResponseHandler = new ResponseHandler(onSuccess, onError)
            };
        }

        private static Action<string> ParseJson<TResponse>(string url, Action<TResponse> onSuccess, Action<ServerErrorResponseDto> onError)
        {
            return text =>
            {
                TResponse response;
                try
                {
                    // Only deserialization is inside the try; onSuccess runs after it, so an
                    // exception thrown by the caller's handler is not reported as an unreadable
                    // answer.
                    response = JsonConvert.DeserializeObject<TResponse>(text);
                }
                catch (JsonException e)
                {
                    // StatusCode 200 records that the transport succeeded and only the body was
                    // bad; the raw text is kept in ErrorDebug for inspection.
                    onError(new ServerErrorResponseDto { RequestedUrl = url, StatusCode = 200, ErrorDetail = "Unreadable answer: " + e.Message, ErrorDebug = text });
                    return;
                }
                onSuccess(response);
            };
        }

        /// <summary>
        /// Adapts the two delegates to the processor's handler interface and holds no other state.
        /// </summary>
        private class ResponseHandler : WebRequestResponseHandler
        {
            private readonly Action<string> OnSuccess;
            private readonly Action<ServerErrorResponseDto> OnError;

            public ResponseHandler(Action<string> onSuccess, Action<ServerErrorResponseDto> onError)
            {
                OnSuccess = onSuccess;
                OnError = onError;
            }

            public void HandleSuccessResponse(string responseBody)
            {
                OnSuccess(responseBody);
            }

            public void HandleErrorResponse(ServerErrorResponseDto errorDto)
            {
                OnError(errorDto);
            }
        }

        private class HeaderProvider : WebRequestHeaderProvider
        {
            private readonly string Name;
            private readonly Func<string> Value;

            public HeaderProvider(string name, Func<string> value)
            {
                Name = name;
                Value = value;
            }

            public void AddHeaders(Dictionary<string, string> headerDictionary)
            {
                // Value is invoked here rather than when the provider was made, so each send reads
                // the value current at that moment.
                headerDictionary[Name] = Value();
            }
        }
    }
}

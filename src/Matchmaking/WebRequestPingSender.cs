/*
 * Sends a ping as a single GET through the web request processor, with retry count and retry wait
 * set to zero. The callbacks are wrapped in a PingResponseHandler that shares this sender's
 * Stopwatch.
 */
using System;
using BravoNor.Engine.Dtos;
using BravoNor.Multiplayer.Networking;
using BravoNor.Utilities;

namespace BravoNor.Matchmaking
{
    public class WebRequestPingSender : PingSender
    {
        [Inject]
        public WebRequestProcessor Processor { private get; set; }
        [Inject]
        public Stopwatch Watch { private get; set; }
        
        public void Send(String url, PingStatsHandler onComplete, Action<ServerErrorResponseDto> onError)
        {
            var responseHandler = new PingResponseHandler(Watch, onComplete, onError);
            var webRequest = new WebRequest()
            {
                DontUseUnity = true,
                IsPost = false,
                RequestBody = "aaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaa",
                RetryCount = 0,
                RetryWaitTimeSeconds = 0f,
                Url = url,
                ResponseHandler = responseHandler
            };

            // The stopwatch is snapshotted after the request is built and just before processing,
            // so the reported PingTime excludes request setup.
            Watch.SnapshotTime();
            Processor.Process(webRequest);
        }
    }
}

using System;
using System.Collections;
using BravoNor.Engine.Dtos;
using BravoNor.Engine.Utilities;
using UnityEngine;

namespace BravoNor.Multiplayer.Networking
{
    /// <summary>
    /// Asks the multiplayer server for a message again and again, PollInterval seconds apart,
    /// until the handler takes one; cancelling drops the polls in flight and their answers.
    /// </summary>
    public class PvpMessagePoller
    {
        public float PollInterval = 0.5f;

        [Inject]
        public WebRequestFactory WebRequestFactory { private get; set; }

        [Inject]
        public WebRequestProcessor WebRequestProcessor { private get; set; }

        [Inject]
        public IRoutineRunner RoutineRunner { private get; set; }

        private int Generation;

        /// <summary>
        /// The handler returns true once the message it waits for has come.
        /// </summary>
        public virtual void Poll(string url, Func<string, bool> onMessage, Action<ServerErrorResponseDto> onError)
        {
            int generation = Generation;
            var request = WebRequestFactory.CreateStringGetRequest(url, body =>
            {
                if (generation == Generation && !onMessage(body))
                {
                    RoutineRunner.StartCoroutine(PollLater(url, onMessage, onError, generation));
                }
            }, error =>
            {
                if (generation == Generation)
                {
                    onError(error);
                }
            });
            WebRequestFactory.AddAuthTokenHeaders(request);
            WebRequestProcessor.Process(request);
        }

        public virtual void CancelExistingPollRequests()
        {
            Generation++;
        }

        private IEnumerator PollLater(string url, Func<string, bool> onMessage, Action<ServerErrorResponseDto> onError, int generation)
        {
            yield return new WaitForSeconds(PollInterval);
            if (generation == Generation)
            {
                Poll(url, onMessage, onError);
            }
        }
    }
}

/*
 * Exposes the IHttp interface as a view by forwarding each Get and Post overload to a client from
 * the injected HttpFactory's CreateWithoutUsingUnity. Arguments and the returned Cancelable pass
 * through unchanged.
 */
using strange.extensions.mediation.impl;
using BravoNor.Multiplayer.Networking;
using System.Collections.Generic;

namespace Assets.Scripts.Draper
{
    public class NotUnityStringPoster : View, IHttp
    {
        [Inject]
        public HttpFactory HttpFactory { private get; set; }

        /// <summary>
        /// Asks the factory for a client on every request instead of keeping one, so HttpFactory
        /// must be injected before the first call.
        /// </summary>
        private IHttp GetHttp()
        {
            return HttpFactory.CreateWithoutUsingUnity();
        }

        public Cancelable Get(string url, HttpResponseDelegate responseDelegate)
        {
            return GetHttp().Get(url, responseDelegate);
        }

        public Cancelable Post(string url, string body, HttpResponseDelegate responseDelegate)
        {
            return GetHttp().Post(url, body, responseDelegate);
        }

        public Cancelable Post(string url, string body, HttpResponseDelegate responseDelegate, Dictionary<string, string> headers)
        {
            return GetHttp().Post(url, body, responseDelegate, headers);
        }

        public Cancelable Get(string url, HttpResponseDelegate responseDelegate, Dictionary<string, string> headers)
        {
            return GetHttp().Get(url, responseDelegate, headers);
        }
    }
}

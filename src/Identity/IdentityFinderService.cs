/*
 * Pairs an id with its auth token and defines the abstract identity lookup. Its outcome is
 * reported through SuccessSignal with an IdentityAndToken, or through FailureSignal, which carries
 * no payload.
 */
using strange.extensions.signal.impl;
using BravoNor.Multiplayer.Identity;

namespace BravoNor.Identity
{
	public class IdentityAndToken
    {
        public string Id;
        public string Token;
    }

    public abstract class IdentityFinderService : AuthTokenProvider
	{
        public readonly Signal<IdentityAndToken> SuccessSignal = new Signal<IdentityAndToken>();
        public readonly Signal FailureSignal = new Signal();

        public abstract void FindIdentity();

        public abstract string GetCurrentAuthToken();
	}
}

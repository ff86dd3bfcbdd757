/*
 * Checks how a persona conflict is resolved after a plain app start. Keeping the current identity
 * resolves the conflict and leaves the app in place. Choosing the other persona ends the SwrveSDK
 * session and removes ApplicationRoot. PersonaConflict stands in for the conflict the resolver
 * receives and records which persona id it is told to keep.
 */
using System;
using BravoNor.Common;
using BravoNor.Identity;
using SwrveUnity;
using UnityEngine;
using Xunit;

namespace Game.Tests.Social
{
    [Collection("Engine")]
    public class IdentityConflictJobTests
    {
        // The Nimble persona conflict as the SDK hands it over.
        private class PersonaConflict : PersonaConflictResolver
        {
            public string[] Ids;
            public string Chosen;
            /// <summary>
            /// IsInvalid turns true once a choice has been recorded.
            /// </summary>
            public bool IsInvalid { get { return Chosen != null; } }
            public string[] GetConflictedPersonaIds() { return Ids; }
            public void ResolveConflict(string activePersonaId) { Chosen = activePersonaId; }
        }

        [Fact]
        public void ChoosingTheOtherPersonaEndsTheSwrveSessionAndRestartsButKeepingTheCurrentOneDoesNot()
        {
            using (var app = new AppHost())
            {
                // The test waits for a first screen, so an identity exists to read.
                Assert.True(app.RunUntil(() => app.Get<ScreenLoader>().GetTopScreen() != null));
                string current = app.Get<IdentityProvider>().GetIdentity();
                var resolver = app.Get<IdentityConflictResolver>();
                var manager = app.Get<IdentityConflictManager>();
                // The SDK is initialised with the current identity, so its shutdown on a persona
                // change can be observed.
                SwrveSDK.Instance.Init(1, "key", current);

                var keep = new PersonaConflict { Ids = new[] { current, "other-persona" } };
                resolver.HandleConflict(keep);
                // Keeping the current persona passes it back to the conflict, and after a frame
                // ApplicationRoot still exists.
                manager.ResolveConflict(current);
                EngineLoop.RunFrame();
                Assert.Equal(current, keep.Chosen);
                Assert.True(GameObject.Find("ApplicationRoot") != null);

                var change = new PersonaConflict { Ids = new[] { current, "other-persona" } };
                resolver.HandleConflict(change);
                // An id outside the conflicted pair throws. The conflict stays open, so the valid
                // choice on the next line still resolves it.
                Assert.Throws<Exception>(() => manager.ResolveConflict("stranger"));
                manager.ResolveConflict("other-persona");
                EngineLoop.RunFrame();

                Assert.Equal("other-persona", change.Chosen);
                // After the switch, no conflict remains, the SDK is no longer initialised, and
                // ApplicationRoot is gone.
                Assert.False(manager.HasConflict());
                Assert.False(SwrveSDK.Instance.Initialised);
                Assert.True(GameObject.Find("ApplicationRoot") == null);
            }
        }
    }
}

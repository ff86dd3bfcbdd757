using System;
using BravoNor.Engine.Utilities;
using BravoNor.Identity;
using strange.extensions.signal.impl;

namespace Game.Tests.Collection
{
    // Dispatches one of the app's sync signals as the server sync set does, and runs frames until its outcome.
    internal static class AppSync
    {
        public static bool Sync<T>(this AppHost app) where T : Signal<SyncRequest>
        {
            bool? done = null;
            app.Get<T>().Dispatch(new Request(success => done = success) { LevelRequired = SyncLevelRequired.Force });
            return app.RunUntil(() => done.HasValue) && done.Value;
        }

        private class Request : SyncRequest
        {
            private readonly Action<bool> Done;

            public Request(Action<bool> done)
            {
                Done = done;
            }

            public override void OnCompletion(bool success)
            {
                Done(success);
            }
        }
    }
}

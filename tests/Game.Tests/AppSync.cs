using System;
using BravoNor.Engine.Utilities;
using BravoNor.Identity;
using strange.extensions.signal.impl;

namespace Game.Tests
{
    // Dispatches one of the app's sync signals as the server sync set does, and runs frames until its outcome.
    internal static class AppSync
    {
        public static bool Sync<T>(this AppHost app) where T : Signal<SyncRequest>
        {
            bool? done = null;
            app.Get<T>().Dispatch(new Request { LevelRequired = SyncLevelRequired.Force, Done = success => done = success });
            return app.RunUntil(() => done.HasValue) && done.Value;
        }

        private class Request : SyncRequest
        {
            public Action<bool> Done;

            public override void OnCompletion(bool success) => Done(success);
        }
    }
}

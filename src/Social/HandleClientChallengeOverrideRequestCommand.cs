/*
 * Command that blocks an incoming challenge while a screen transition is active, by invoking the
 * injected callback. When no transition is active, the callback is left uncalled.
 */
namespace BravoNor.Social
{
    using System;
    using Application;
    using Common;
    using strange.extensions.command.impl;

    public class HandleClientChallengeOverrideRequestCommand : Command
    {
        [Inject]
        public Action CallThisIfYouWantToBlockTheChallenge { get; set; }
        [Inject]
        public ScreenTransitionQueue ScreenTransitionQueue { get; set; }

        public override void Execute()
        {
            if (ScreenTransitionQueue.IsTransitionActive())
            {
                CallThisIfYouWantToBlockTheChallenge();
            }
        }
    }
}

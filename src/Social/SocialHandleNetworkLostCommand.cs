/*
 * Command that dispatches OnlineRequiredForSocialFeaturesSignal only while social screen views are
 * open. When none are open, it does nothing.
 */
namespace BravoNor.Social
{
    using strange.extensions.command.impl;

    public class SocialHandleNetworkLostCommand : Command
    {
        [Inject]
        public OnlineRequiredForSocialFeaturesSignal OnlineRequiredForSocialFeaturesSignal { get; set; }
        [Inject]
        public SocialService SocialService { get; set; }


        public override void Execute()
        {
            if (SocialService.AreSocialScreenViewsOpen())
            {
                OnlineRequiredForSocialFeaturesSignal.Dispatch();
            }
        }
    }
}

/*
 * Command that closes the social service's network-blocking popup if there is one. With no popup
 * it does nothing.
 */
namespace BravoNor.Social
{
    using strange.extensions.command.impl;

    public class SocialHandleNetworkRestoredCommand: Command
    {
        [Inject]
        public SocialService SocialService { get; set; }

        public override void Execute()
        {
            ISocialNetworkBlockingPopup blockingPopup = SocialService.GetSocialNetworkBlockingPopup();
            if (blockingPopup != null)
            {
                blockingPopup.Close();
            }
        }
    }
}

using BravoNor.Application;

namespace BravoNor.Social
{
    /// <summary>
    /// Start-up step: starts the social module and sets up its components. Once the module's
    /// Nimble identity is initialized, whenever that is, it registers the game's presences,
    /// publishes this client's versions for friend challenges and filters incoming friend names.
    /// The start-up does not wait for it.
    /// </summary>
    public class StartSocialServiceCommand : TimedCommand
    {
        [Inject] public SocialService SocialService { private get; set; }

        [Inject] public HeroesPresence HeroesPresence { private get; set; }

        [Inject] public HeroesCustomPresenceMetadataService HeroesCustomPresenceMetadataService { private get; set; }

        private bool Finished;

        protected override void OnExecute()
        {
            SocialService.Start(HandleInitialized, HandleInitializeFailedWithoutIdentity);
            SocialService.InitiateSocialComponents();
        }

        /// <summary>
        /// Start may report the same outcome twice (at once and again from its listener).
        /// </summary>
        private void HandleInitialized()
        {
            if (Finished)
            {
                return;
            }
            Finished = true;
            SocialService.AddFriendRecordFilters();
            HeroesPresence.CreateHeroesPresenceMeanings();
            HeroesCustomPresenceMetadataService.UpdateCustomMetadata();
        }

        private void HandleInitializeFailedWithoutIdentity()
        {
            if (Finished)
            {
                return;
            }
            Finished = true;
            CommandLogger.LogWarning("SOCIAL", "Social module started without an identity");
        }
    }
}

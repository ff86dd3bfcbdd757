/*
 * Passes a presence key to the social service as its enum name. KeepPreviousPresence is never
 * sent, so the current presence stays.
 */
using strange.extensions.command.impl;

namespace BravoNor.Social
{
    public class SetPresenceStatusCommand : Command
    {
        [Inject]
        public HeroesPresenceKey Presence { private get; set; }

        [Inject]
        public SocialService SocialService { private get; set; }

        public override void Execute()
        {
            if (Presence != HeroesPresenceKey.KeepPreviousPresence)
            {
                SocialService.SetPresenceStatus(Presence.ToString());
            }
        }
    }
}

using System;
using strange.extensions.command.impl;

namespace BravoNor.Swrve
{
    /// <summary>
    /// Fetches the player's campaign resources again and reports whether that worked.
    /// </summary>
    public class UpdateSwrveCampaignsCommand : Command
    {
        [Inject]
        public Action<bool> OnCompletion { private get; set; }

        [Inject]
        public IHeroesSwrveClient HeroesSwrveClient { private get; set; }

        public override void Execute()
        {
            HeroesSwrveClient.GetUserResourcesDiffAsync(OnCompletion);
        }
    }
}

/*
 * Tags the user as having seen both the store and the store offers tutorial, and saves once after
 * both tags are set.
 */
using BravoNor.Application;
using BravoNor.Identity;
using BravoNor.Engine.Data;

namespace BravoNor.Store
{
    public class MarkStoreTutorialSeenCommand : HeroesCommand
    {
        [Inject]
        public UserService UserService { private get; set; }

        public override void Execute()
        {
            UserService.Tag(UserTag.HasSeenStore, 1);
            UserService.Tag(UserTag.TutorialSeenStoreOffers, 1);
            UserService.Save();
        }
    }
}

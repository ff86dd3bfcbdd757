/*
 * Tags the user as having seen the store and saves the user data.
 */
using BravoNor.Application;
using BravoNor.Identity;
using BravoNor.Engine.Data;

namespace BravoNor.Store
{
    public class MarkLandingScreenStoreTutorialSeenCommand : HeroesCommand
    {
        [Inject]
        public UserService UserService { private get; set; }

        public override void Execute()
        {
            UserService.Tag(UserTag.HasSeenStore, 1);
            UserService.Save();
        }
    }
}

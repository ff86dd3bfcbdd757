/*
 * Starts an identity search on the injected finder; results arrive through the finder's own
 * signals.
 */
using BravoNor.Application;

namespace BravoNor.Identity
{
    public class TryFindIdentityCommand : HeroesCommand
    {
        [Inject] public IdentityFinderService IdentityFinderService { get; set; }

        public override void Execute()
        {
            IdentityFinderService.FindIdentity();
        }
    }
}

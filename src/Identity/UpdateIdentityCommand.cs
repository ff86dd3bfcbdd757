/*
 * Asks for an identity lookup and stores the first successful result in IdentityProvider.
 * Listeners are added before TryFindIdentitySignal is dispatched, so a result that arrives at once
 * is not missed. The command stays retained until a success removes both listeners; a failure
 * leaves it listening, so a later successful find still completes it.
 */
using BravoNor.Application;

namespace BravoNor.Identity
{
    public class UpdateIdentityCommand : TimedCommand
    {
        [Inject] public IdentityProvider IdentityProvider { get; set; }

        [Inject] public IdentityFinderService IdentityFinderService { get; set; }

        [Inject] public TryFindIdentitySignal TryFindIdentitySignal { get; set; }

        protected override void OnExecute()
        {
            Retain();
            IdentityFinderService.SuccessSignal.AddListener(HandleFinderSuccess);
            IdentityFinderService.FailureSignal.AddListener(HandleFinderFailure);
            TryFindIdentitySignal.Dispatch();
        }

        void HandleFinderSuccess(IdentityAndToken finderResults)
        {
            IdentityProvider.SetIdentity(finderResults.Id, finderResults.Token);
            CleanupService();
        }

        void HandleFinderFailure()
        {
        }

        void CleanupService()
        {
            IdentityFinderService.SuccessSignal.RemoveListener(HandleFinderSuccess);
            IdentityFinderService.FailureSignal.RemoveListener(HandleFinderFailure);
            Release();
        }
    }
}

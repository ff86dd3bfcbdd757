/*
 * Timed command whose only action is to call
 * SocialService.NotifyAboutIdentityReconciliationHistory.
 */
using BravoNor.Application;
using BravoNor.Social;

public class FetchIdentityReconciliationHistoryFromLocalDataCommand : TimedCommand
{
    [Inject]
    public SocialService SocialService { get; set; }

    protected override void OnExecute()
    {
        SocialService.NotifyAboutIdentityReconciliationHistory();
    }
}

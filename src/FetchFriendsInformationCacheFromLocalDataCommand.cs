/*
 * Timed command whose only action is to call SocialService.NotifyAboutFriendsInformationCache.
 */
using BravoNor.Application;
using BravoNor.Social;

public class FetchFriendsInformationCacheFromLocalDataCommand : TimedCommand
{
    [Inject]
    public SocialService SocialService { get; set; }

    protected override void OnExecute()
    {
        SocialService.NotifyAboutFriendsInformationCache();
    }
}

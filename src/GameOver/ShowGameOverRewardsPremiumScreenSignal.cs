using strange.extensions.signal.impl;

namespace BravoNor.GameOver
{
    /// <summary>
    /// Carries the rewards and the title's localization key for the gem reward screen.
    /// </summary>
    public class ShowGameOverRewardsPremiumScreenSignal : Signal<Rewards, string>
    {
    }
}

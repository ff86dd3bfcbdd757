using strange.extensions.signal.impl;

namespace BravoNor.HeroReward
{
    /// <summary>
    /// Carries the choice to offer and the name of the screen the game over flow goes on to.
    /// </summary>
    public class HeroRewardChoiceUnlockedSignal : Signal<HeroRewardChoiceConfig, string>
    {
    }
}

/*
 * Carries a Rewards value and a string, the types the reward commands inject.
 */
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.UI;
using BravoNor.Utilities;
using strange.extensions.signal.impl;

namespace BravoNor.GameOver
{
    public class ShowGameOverRewardsScreenSignal : Signal<Rewards, string>
    {
    }
}

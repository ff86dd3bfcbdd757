/*
 * Screen whose prefab hook pushes a reward amount, title and increase-animation signal into each
 * instantiated object passed to PrefabInstantiated that carries a GameOverRewardsView.
 */
using BravoNor.Common;
using UnityEngine;

namespace BravoNor.GameOver
{
    public class RewardsLoadableScreen : PrefabListLoadableScreen
    {
        public int RewardAmt;
        public string RewardsTitle;

        public strange.extensions.signal.impl.Signal<int> AnimateIncreaseSignal;

        protected override void PrefabInstantiated(string prefabPath, GameObject instantiatedObject)
        {
            var rewardsView = instantiatedObject.GetComponent<GameOverRewardsView>();
            if (rewardsView != null)
            {
                rewardsView.RewardAmt = RewardAmt;
                // The amount gets a leading plus sign, so a RewardAmt of 250 displays as "+250";
                // objects without the view component are left untouched.
                rewardsView.SetRewardsText(string.Format("+{0}", RewardAmt));
                rewardsView.SetRewardsTitle(RewardsTitle);

                rewardsView.AnimateIncreaseSignal = AnimateIncreaseSignal;
            }
        }
    }
}

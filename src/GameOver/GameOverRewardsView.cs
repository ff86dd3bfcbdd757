using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using TMPro;
using UnityEngine.UI;

namespace BravoNor.GameOver
{
    /// <summary>
    /// One currency reward: its title and amount, and the collect button; collecting raises the
    /// currency count shown in the top HUD by the amount.
    /// </summary>
    public class GameOverRewardsView : View
    {
        public TextMeshProUGUI RewardsText;
        public TextMeshProUGUI RewardsTitle;
        public Button CollectButton;

        public int RewardAmt;
        public Signal<int> AnimateIncreaseSignal;

        public void SetRewardsText(string text)
        {
            RewardsText.text = text;
        }

        public void SetRewardsTitle(string title)
        {
            RewardsTitle.text = title;
        }
    }
}

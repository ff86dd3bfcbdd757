/*
 * Drives the star screen from an IStarRewardsCalculator. AnimateRankUpSequence shows the object,
 * locks the dismiss button, sets the message and starts a coroutine that steps the star count. The
 * coroutine unlocks the button when it finishes. Hide stops the count and hides the object.
 */
using System.Collections;
using BravoNor.PVP;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.GameOver
{
    /// <summary>
    /// The stars a ranked match moved: the message of what changed, then the count going from the
    /// old stars to the new one star at a time, starting again at the top of a rank; dismissing
    /// is possible once the count is done.
    /// </summary>
    public class StarRewardsScreenView : View
    {
        public TextMeshProUGUI MessageText;
        public TextMeshProUGUI StarCountText;
        public Button DismissButton;
        public float StarStepTime = 0.3f;

        public readonly Signal DismissButtonSignal = new Signal();

        /// <summary>
        /// These are fallbacks until SetTemplateText is called: the bare number for gained and
        /// lost, and nothing for a new tier.
        /// </summary>
        private string GainedTemplate = "{0}";
        private string LostTemplate = "{0}";
        private string ReachedTierTemplate = string.Empty;

        protected override void Awake()
        {
            base.Awake();
            DismissButton.onClick.AddListener(HandleDismissClicked);
        }

        public void SetTemplateText(string gainedTemplate, string lostTemplate, string reachedTierTemplate)
        {
            GainedTemplate = gainedTemplate;
            LostTemplate = lostTemplate;
            ReachedTierTemplate = reachedTierTemplate;
        }

        public void AnimateRankUpSequence(IStarRewardsCalculator calculator)
        {
            gameObject.SetActive(true);
            DismissButton.interactable = false;
            // Streak stars add to the normal ones, and the sum is negative for a loss. For
            // example, StarsToGain of -1 with StreakStarsToGain of 0 gives -1, and LostTemplate is
            // formatted with 1.
            int gained = calculator.StarsToGain + calculator.StreakStarsToGain;
            // A tier-up message takes precedence over the count, and a change of zero is shown
            // with the gained template.
            MessageText.text = calculator.WillTierUp ? ReachedTierTemplate
                : gained >= 0 ? string.Format(GainedTemplate, gained) : string.Format(LostTemplate, -gained);
            // Stopping any running count first keeps a second call from running two counts on the
            // same text.
            StopAllCoroutines();
            StartCoroutine(CountStars(calculator.PreviousData, gained));
        }

        public void Hide()
        {
            StopAllCoroutines();
            gameObject.SetActive(false);
        }

        private IEnumerator CountStars(PvpRankProfileData previousData, int change)
        {
            int stars = previousData.CurrentStars;
            StarCountText.text = stars.ToString();
            // Takes |change| steps of one star each, StarStepTime seconds apart. A change of 0
            // shows the old count and unlocks the button at once.
            for (int i = 0; i < System.Math.Abs(change); i++)
            {
                yield return new WaitForSeconds(StarStepTime);
                stars += System.Math.Sign(change);
                // Going above the rank's total wraps the count to 1, except at max tier. For
                // example, 4 stars out of 5 gaining 3 shows 5, then 1, then 2. Only gains wrap; a
                // loss counts straight down from the old value.
                if (!previousData.IsMaxTier && stars > previousData.TotalStarsInRank)
                {
                    stars = 1;
                }
                StarCountText.text = stars.ToString();
            }
            DismissButton.interactable = true;
        }

        private void HandleDismissClicked()
        {
            // The click is ignored until the count has finished and made the button interactable.
            if (DismissButton.interactable)
            {
                DismissButtonSignal.Dispatch();
            }
        }
    }
}

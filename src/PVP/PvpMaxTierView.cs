/*
 * Shows the star count and tier name for the top PvP tier and animates star gains and losses one
 * at a time. Its own star count is seeded by SetData. Each gain or loss moves that count by one,
 * updates the star display and calls the completion action after CountUpTime seconds.
 */
using BravoNor.Utilities;
using System;
using TMPro;
using UnityEngine;

namespace BravoNor.PVP {
    public class PvpMaxTierView : MonoBehaviour, AnimatedPvpRankProgressView {

        public PvpRankStarView Star;
        public TextMeshProUGUI TierText;
        private int StarCount;

        public float CountUpTime = 0.3f;

        public void SetData(PvpRankProfileData data) {
            StarCount = data.CurrentStars;
            Star.SetCount(StarCount);
            TierText.text = data.TierName;
        }

        public void SetVisibility(bool isVisible) {
            gameObject.SetActive(isVisible);
        }

        public void AnimateSingleStarGain(Action singleStarGainComplete) {
            GainStar();
            TweenFactory.GetInstance().DelayedCall(CountUpTime, singleStarGainComplete);
        }
        /// <summary>
        /// Streak stars animate exactly like ordinary stars here.
        /// </summary>
        public void AnimateSingleStreakStarGain(Action singleStreakStarGainComplete) {
            AnimateSingleStarGain(singleStreakStarGainComplete);
        }

        public void AnimateSingleStarLoss(Action singleStarLossComplete) {
            LoseStar();
            TweenFactory.GetInstance().DelayedCall(CountUpTime, singleStarLossComplete);
        }

        private void GainStar() {
            StarCount++;
            Star.SetCount(StarCount);
        }

        private void LoseStar() {
            // The count is not clamped, so repeated losses can take it below zero.
            StarCount--;
            Star.SetCount(StarCount);
        }
    }

}

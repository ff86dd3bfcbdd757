/*
 * Animates one star gain, one streak star gain or one star loss per call, and calls back when it
 * is done, so calls can be chained.
 */
using System;

namespace BravoNor.PVP
{
    public interface AnimatedPvpRankProgressView
    {
        void AnimateSingleStarGain(Action singleStarGainComplete);
        void AnimateSingleStreakStarGain(Action singleStreakStarGainComplete);
        void AnimateSingleStarLoss(Action singleStarLossComplete);
    }
}

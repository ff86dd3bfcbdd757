using System;
using BravoNor.Common;
using UnityEngine;

namespace BravoNor.Game
{
    /// <summary>
    /// Holds an avatar's animator triggers back to the music's beat: a trigger fires on the next
    /// beat, and the animation runs at the speed that keeps it on the beat.
    /// </summary>
    public class MusicSynchComponent : MonoBehaviour
    {
        public float BeatsPerMinute = 120f;
        public float AnimationBeats = 1f;

        private Action PendingTrigger;
        private float NextBeatTime;

        public void CheckMusicDelayForAnimatorTrigger(int triggerId, Action setTrigger)
        {
            PendingTrigger = setTrigger;
            float beatLength = 60f / BeatsPerMinute;
            NextBeatTime = (float)System.Math.Ceiling(Time.time / beatLength) * beatLength;
        }

        public void UpdateAnimatorSpeed(Animator animator, AnimatorSpeedController speedController, int triggerId)
        {
            speedController.SetModifier("MusicSynch", AnimationBeats <= 0 ? 1 : 1 / AnimationBeats);
        }

        private void Update()
        {
            if (PendingTrigger != null && Time.time >= NextBeatTime)
            {
                Action trigger = PendingTrigger;
                PendingTrigger = null;
                trigger();
            }
        }
    }
}

/*
 * Declares the view contracts for the game board: the sun counter, the hand, target icons,
 * targetable objects, turn timers and their adapters. It also holds the Turn phase enum and the
 * timer parameters struct. SunCountView, SuperblockHandView, TargetIconView and
 * TargetableViewObject all extend ViewObject, so a caller can reach the Unity GameObject behind
 * each one and test a screen point against it. The sun view's Create...Animation methods take an
 * EffectAnimationFactory and hand back an EffectAnimation. TurnTimer reports through strange
 * signals, and OnComplete passes TurnTimerParameters to its subscribers.
 */
using UnityEngine;

namespace BravoNor.Game
{
    public interface SunCountView : ViewObject
    {
        void SetEntityId(int entityId);

        void DeductSun(int amountToDeduct, bool hideAmount);

        /// <summary>
        /// Sits beside DeductSun and its hideAmount flag, and pairs by name with
        /// GetHiddenAvailableSun, which is separate from the visible count read by GetAvailableSun.
        /// </summary>
        void DeductHiddenSun(int amountToDeduct);

        void SetAvailableSun(int amount);

        int GetAvailableSun();

        int GetHiddenAvailableSun();

        void DoIncrementAnimation();

        void DoDecrementAnimation();

        void DoIntro();

        float GetDeductAnimationTime();

        EffectAnimation CreateDeductSunAnimation(EffectAnimationFactory factory, DebuffInfo info);

        EffectAnimation CreateSetAvailableSunAnimation(EffectAnimationFactory factory, int amountGained, int availableSun);

        EffectAnimation CreateResetAvailableSunAnimation(EffectAnimationFactory factory, int availableSun);
    }

    public interface SuperblockHandView : HandView, ViewObject
    {
        DrawSuperblockAnimationConfig GetDrawSuperblockAnimationConfig();
        PlayNowOrLaterMessageConfig GetMessageBubbleConfig();
    }

    public interface TargetIconView : ViewObject
    {
        void SetState(TargetState state);
        bool IsHoveredOver { get; set; }
    }

    public interface TargetableViewObject : ViewObject
    {
        bool HandleCardHover(Vector2 cardPosition);
        void SetTargetState(TargetState state);
        EntityGestureData CreateGestureData(Vector2 position);
    }

    public interface TimeSinceLastActionTrackerInterface
    {
        void StartTracking();

        void StopTracking();
    }

    /// <summary>
    /// Values are implicit, from StartingPhase = 0 to MulliganPhase = 6, so inserting or reordering
    /// a member changes the numbers of every member after it.
    /// </summary>
    public enum Turn
    {
        StartingPhase,
        ZombieMainPhase,
        PlantMainPhase,
        ZombieSurprisePhase,
        CombatPhase,
        GameDonePhase,
        MulliganPhase
    }

    public interface TurnTimer
    {
        strange.extensions.signal.impl.Signal OnStopped { get; }
        strange.extensions.signal.impl.Signal<TurnTimerParameters> OnComplete { get; }

        long Duration { get; set; }

        bool IsMarkedForDestruction { get; }

        void Start();
        void Stop();
        void Pause();
        void Resume();

        long GetTimeRemaining();
        long GetDuration();

        bool GetIsPaused();

        void Delete();

        int GetId();
    }

    /// <summary>
    /// Being a struct, each OnComplete listener gets its own copy of these flags.
    /// </summary>
    public struct TurnTimerParameters
    {
        public bool IsForLocalPlayer;
        public bool IsForMulligans;
    }

    public interface TurnTimerViewAdapter
    {
        void Activate(); 

        void Deactivate(); 

        /// <summary>
        /// Takes both the time left and the full duration as long values, matching TurnTimer's
        /// GetTimeRemaining and GetDuration, so the view can show progress as a ratio.
        /// </summary>
        void UpdateTime(long timeLeft, long duration);
    }
    
    public interface ViewObject
    {
        GameObject GetGameObject();
        
        bool Overlaps(Vector2 point);
    }
}

using BravoNor.Common;

namespace BravoNor.Game
{
    /// <summary>
    /// The character art of a card and its animations. (Its file name differs from the type's
    /// because CardAvatarView.cs holds the component that implements it.)
    /// </summary>
    public interface CardAvatarView : ViewObject, MecanimControlledView, PrecacheableResource
    {
        void ResetState();
        void HandlePlayedToBoard();
        void TurnIntoLane();
        void PlayIdle();
        void TakeDamage();
        void Die();
        void Hide();
        void ShowForInspection();
        void SetIdleSpeed(float speed);
        void PositionAsOneTimeEffect(bool isLocalPlayerPlants);
        void TriggerAnimation(AnimationEventType type);
        AttackAnimationFactory GetAttackAnimationFactory();
        BuffAnimationFactory GetBuffAnimationFactory();
        Colorizer GetColorizer();
        string GetPrefabPath();
    }
}

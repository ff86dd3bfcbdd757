namespace BravoNor.Game
{
    /// <summary>
    /// A part of a card avatar that reacts to the avatar's numbered animation events.
    /// </summary>
    public interface CardAvatarAnimationEventListener
    {
        void HandleEvent(int eventId);

        void ResetState();
    }
}

using BravoNor.Engine;

namespace BravoNor.Game
{
    /// <summary>
    /// How one side answers the effects that wait for it: the local player through the board's
    /// input, the AI by itself.
    /// </summary>
    public interface PlayerBehavior
    {
        void RespondToBlockingEffect(Effect blockingEffect);
    }
}

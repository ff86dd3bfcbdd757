// Stand-in for the rules engine's BravoNor.Engine.PlayType: the kinds of moves.
namespace BravoNor.Engine
{
    public enum PlayType
    {
        PLAY_CARD,
        SEND_HORRIBLE_FAILURE
    }
}

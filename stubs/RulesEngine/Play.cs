// Stand-in for the rules engine's BravoNor.Engine.Play: a move a player makes, with the place in the target location it goes to.
namespace BravoNor.Engine
{
    public class Play
    {
        public int PlayerId;
        public PlayType Type;
        public int OrderInTargetLocation;
    }
}

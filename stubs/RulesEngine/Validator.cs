// Stand-in for the rules engine's BravoNor.Engine.Validator: which checks a card's play must pass besides a free lane.
namespace BravoNor.Engine
{
    public class Validator
    {
        public bool CheckTurn = true;
        public bool CheckCardInHand = true;
        public bool CheckSunCost = true;
    }
}

// Stand-in for the rules engine's BravoNor.Engine.Components.Data: the values that card pool components hold.
namespace BravoNor.Engine.Components.Data
{
    /// <summary>One place in an ordered card pool (a deck): the card entity there, or -1 once it is handed back.</summary>
    public class CardPoolEntry : Poolable
    {
        public int EntityId = -1;

        public void HandleReturnToPool(InstanceManager instanceManager)
        {
            EntityId = -1;
        }
    }

    public enum DeckPosition
    {
        TOP
    }
}

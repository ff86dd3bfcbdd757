namespace BravoNor.Utilities
{
    /// <summary>
    /// Integer value stepped by one. The amount overloads apply the whole change in one assignment,
    /// so the change signal fires once instead of once per unit.
    /// </summary>
    public class IntDataDebugEntryNode : DataDebugEntryNode<int>
    {
        public override void Increment()
        {
            Data++;
        }

        public override void Increment(int amount)
        {
            Data += amount;
        }

        public override void Decrement()
        {
            Data--;
        }

        public override void Decrement(int amount)
        {
            Data -= amount;
        }
    }
}

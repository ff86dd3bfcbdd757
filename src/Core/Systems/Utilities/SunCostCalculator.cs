using BravoNor.Engine.Components;

namespace BravoNor.Core.Systems.Utilities
{
    /// <summary>
    /// The sun a card costs to play; a card without a cost component costs nothing.
    /// </summary>
    public class SunCostCalculator
    {
        public virtual int CalculateSunCost(SunCost sunCost)
        {
            return sunCost == null ? 0 : sunCost.Value;
        }
    }
}

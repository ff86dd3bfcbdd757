/*
 * Steps run from InNode = 0 to Done = 4 in declared order.
 */
namespace BravoNor.Progression
{
    public enum PlantFtueProgress
    {
        InNode,
        InDeckbuilderTutorial1,
        InDeckbuilderTutorial2,
        InDeckbuilderTutorial3,
        Done
    }
}

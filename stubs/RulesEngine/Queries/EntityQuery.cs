// Stand-in for the rules engine's BravoNor.Engine.EntityQuery: a test of one entity, given the context it is asked in.
namespace BravoNor.Engine
{
    public interface EntityQuery
    {
        bool Matches(Entity entity, object context);
    }
}

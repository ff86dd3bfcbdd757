// Stand-in for the rules engine's BravoNor.Engine.Queries.SubtypeQuery: matches a card entity of a subtype.
using BravoNor.Engine.Components;

namespace BravoNor.Engine.Queries
{
    public class SubtypeQuery : EntityQuery
    {
        public int Subtype;

        public bool Matches(Entity entity, object context)
        {
            Subtypes subtypes = entity == null ? null : entity.GetComponent<Subtypes>();
            return subtypes != null && subtypes.Values.Contains(Subtype);
        }
    }
}

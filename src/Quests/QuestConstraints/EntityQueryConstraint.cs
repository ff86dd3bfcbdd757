/*
 * Quest constraint that takes one entity from an effect's query context and tests it against all
 * added entity queries combined. The provider passed to the constructor decides which entity is
 * tested, and the instance manager is used to build the query context.
 */
using BravoNor.Core.Systems.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Queries;

namespace BravoNor.Quests.QuestConstraints
{
    public class EntityQueryConstraint : QuestConstraint
    {
        readonly ContextEntityProvider EntityGetter;
        readonly CompositeAllQuery Query;
        readonly InstanceManager Instances;

        public EntityQueryConstraint(ContextEntityProvider entityGetter, InstanceManager instances)
        {
            EntityGetter = entityGetter;
            Instances = instances;
            Query = new CompositeAllQuery();
        }

        public override void AddConstraintData(QuestConstraintData data)
        {
            var entityQueryConstraintData = data as EntityQueryConstraintData;
            if (entityQueryConstraintData != null)
            {
                // Data of other kinds is ignored; each accepted item adds another query that the
                // entity must also match.
                Query.AddQuery(entityQueryConstraintData.ToEntityQuery());
            }
        }

        public override bool IsMet(Effect effect)
        {
            var queryContext = effect.ToEntityQueryContext(Instances);
            var entity = EntityGetter.GetEntity(queryContext);

            // If the provider finds no entity in the context, the constraint fails whatever the
            // queries are.
            if (entity != null)
            {
                return Query.Matches(entity, queryContext);
            }

            return false;
        }
    }
}

/*
 * Chooses which entity of an effect's context a quest constraint inspects. The source, target and
 * effect-entity-source types each get a new provider on every call, and any other constraint type
 * gets a single shared null provider instance.
 */
using BravoNor.Core.Systems.Utilities;
using strange.extensions.injector.api;

namespace BravoNor.Quests.QuestConstraints
{
    public class EntityGetterFactory
    {
        static readonly ContextEntityProvider NullProvider = new NullContextEntityProvider();

        public ContextEntityProvider GetProvider(QuestConstraintType constraintType)
        {
            switch (constraintType)
            {
                case QuestConstraintType.Source:
                    return new SourceEntityProvider();

                case QuestConstraintType.Target:
                    return new TargetEntityProvider();

                case QuestConstraintType.EffectEntitySource:
                    return new EffectEntitySourceProvider();
                default:
                    return NullProvider;
            }
        }
    }
}

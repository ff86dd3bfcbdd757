/*
 * Quest constraint over game state. Each added game-state item becomes a comparer built with the
 * injection binder, and the constraint is met only if every comparer matches the effect. With no
 * comparers, any effect meets it.
 */
using System.Collections.Generic;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using strange.extensions.injector.api;

namespace BravoNor.Quests.QuestConstraints
{
    public class GameStateConstraint : QuestConstraint
    {
        readonly IInjectionBinder Binder;
        readonly List<EffectComparer> Comparers;

        public GameStateConstraint(IInjectionBinder binder)
        {
            Binder = binder;
            Comparers = new List<EffectComparer>();
        }

        public override bool IsMet(Effect effect)
        {
            foreach (var comparer in Comparers)
            {
                var matches = comparer.Matches(effect);

                if (!matches)
                {
                    return false;
                }
            }

            return true;
        }

        public override void AddConstraintData(QuestConstraintData data)
        {
            var gameStateConstraintData = data as GameStateConstraintData;
            // Data of other kinds is ignored without error.
            if (gameStateConstraintData != null)
            {
                AddComparer(gameStateConstraintData);
            }
        }

        void AddComparer(GameStateConstraintData gameStateConstraintData)
        {
            // Passing the binder lets the data resolve the services its comparer reads, such as
            // the turn count getter, match type or entity finder.
            var comparer = gameStateConstraintData.ToComparer(Binder);
            Comparers.Add(comparer);
        }
    }
}

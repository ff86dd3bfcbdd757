/*
 * Quest constraint that holds effect comparers built from effect constraint data. It is met only
 * when every comparer matches the effect, so with no comparers any effect meets it.
 */
using System.Collections.Generic;
using BravoNor.Core.Utilities;
using BravoNor.Engine;

namespace BravoNor.Quests.QuestConstraints
{
    public class EffectConstraint : QuestConstraint
    {
        readonly List<EffectComparer> Comparers = new List<EffectComparer>();

        public override void AddConstraintData(QuestConstraintData data)
        {
            // Data of any other kind is ignored without error.
            var effectConstraintData = data as EffectConstraintData;
            if (effectConstraintData != null)
            {
                var comparer = effectConstraintData.ToEffectComparer();
                Comparers.Add(comparer);
            }
        }

        public override bool IsMet(Effect effect)
        {
            foreach (var comparer in Comparers)
            {
                if (comparer.Matches(effect) == false)
                {
                    return false;
                }
            }

            return true;
        }
    }

}

/*
 * Maps each quest trigger type to the engine effect types that count toward it. GetInstance builds
 * a fresh map with a fixed set of registrations. One trigger can gather several effects, as
 * DrawCard, LoseGame and ComeIntoPlay each do. One effect can also feed several triggers:
 * PlayCardEffect and CreatedCardEffect also count for ComeIntoPlay. A lookup for an unregistered
 * trigger creates and stores an empty list instead of failing.
 */
using BravoNor.Engine;
using BravoNor.Engine.Effects;
using System;
using System.Collections.Generic;

namespace BravoNor.Quests
{
    public class QuestTriggerMap
    {
        /// <summary>
        /// The lists are handed out directly by GetEffectTypes, so any change a caller makes to
        /// them changes this map.
        /// </summary>
        private readonly Dictionary<QuestTriggerType, List<Type>> TriggerMap = new Dictionary<QuestTriggerType, List<Type>>();

        /// <summary>
        /// Every call builds a new, separate map, so each owner gets its own copy.
        /// </summary>
        public static QuestTriggerMap GetInstance()
        {
            QuestTriggerMap map = new QuestTriggerMap();
            map.RegisterTrigger<PlayCardEffect>(QuestTriggerType.PlayCard);
            map.RegisterTrigger<DamageEffect>(QuestTriggerType.DoDamage);
            map.RegisterTrigger<ExtraAttackEffect>(QuestTriggerType.BonusAttack);
            map.RegisterTrigger<BuffEffect>(QuestTriggerType.BuffCard);
            map.RegisterTrigger<MoveCardToLanesEffect>(QuestTriggerType.MoveCard);
            map.RegisterTrigger<GrantAbilityEffect>(QuestTriggerType.GrantAbility);
            map.RegisterTrigger<CreatedCardEffect>(QuestTriggerType.CreateCard);
            map.RegisterTrigger<DestroyCardEffect>(QuestTriggerType.DestroyCard);
            map.RegisterTrigger<DrawCardEffect>(QuestTriggerType.DrawCard);
            map.RegisterTrigger<DrawCardFromSubsetEffect>(QuestTriggerType.DrawCard);
            map.RegisterTrigger<ReturnToHandFromPlayEffect>(QuestTriggerType.BounceCard);
            map.RegisterTrigger<SlowEffect>(QuestTriggerType.FreezeCard);
            map.RegisterTrigger<HealEffect>(QuestTriggerType.Heal);
            map.RegisterTrigger<RevealEffect>(QuestTriggerType.RevealFromGravestone);
            map.RegisterTrigger<LoseEffect>(QuestTriggerType.LoseGame);
            map.RegisterTrigger<ConcedeEffect>(QuestTriggerType.LoseGame);
            map.RegisterTrigger<TurnStartEffect>(QuestTriggerType.StartTurn);
            map.RegisterTrigger<PlayerPhaseEndEffect>(QuestTriggerType.EndPlayerPhase);
            map.RegisterTrigger<FrenzyEffect>(QuestTriggerType.FrenzyAttack);
            map.RegisterTrigger<PlayCardEffect>(QuestTriggerType.ComeIntoPlay);
            map.RegisterTrigger<CreatedCardEffect>(QuestTriggerType.ComeIntoPlay);
            map.RegisterTrigger<LaneCombatPreStartEffect>(QuestTriggerType.LaneCombatStart);
            map.RegisterTrigger<GainSunEffect>(QuestTriggerType.GainExtraSun);
            map.RegisterTrigger<DiscardFromPlayEffect>(QuestTriggerType.KillCard);

            return map;
        }

        /// <summary>
        /// T must be an Effect. Registering the same pair twice would list the type twice.
        /// </summary>
        private void RegisterTrigger<T>(QuestTriggerType triggerType) where T : Effect
        {
            var effectTypes = GetEffectTypes(triggerType);
            effectTypes.Add(typeof(T));
        }

        /// <summary>
        /// On a miss, an empty list is stored and returned, so a count of 0 means the trigger has
        /// no registrations.
        /// </summary>
        public List<Type> GetEffectTypes(QuestTriggerType triggerType)
        {
            List<Type> types;
            if (!TriggerMap.TryGetValue(triggerType, out types))
            {
                types = new List<Type>(2);
                TriggerMap[triggerType] = types;
            }
            return types;
        }
    }
}

/*
 * Subscribes a callback on an EffectRouter for every effect type mapped to a quest trigger. The
 * mapping comes from its own QuestTriggerMap, built when the notifier is constructed.
 */
using BravoNor.Engine;
using System;
using System.Collections.Generic;

namespace BravoNor.Quests
{
    public class QuestTriggerNotifier
    {
        [Inject]
        public ChannelLogger Logger { private get; set; }
        private readonly QuestTriggerMap TriggerMap = QuestTriggerMap.GetInstance();

        /// <summary>
        /// The callback is registered once for each mapped effect type.
        /// </summary>
        public void RegisterForEffects(QuestTriggerType triggerType, EffectRouter router, Action<Effect> callback)
        {
            var effectTypes = GetEffectTypes(triggerType);
            foreach (var type in effectTypes)
            {
                router.RegisterForEffect(type, callback);
            }
        }

        /// <summary>
        /// An unregistered trigger is logged as an error, but the empty list is still returned, so
        /// registration does nothing.
        /// </summary>
        private IEnumerable<Type> GetEffectTypes(QuestTriggerType triggerType)
        {
            List<Type> effectTypes = TriggerMap.GetEffectTypes(triggerType);

            if (effectTypes.Count == 0)
            {
                Logger.LogError("QUESTS", "Missing registration for " + triggerType);
            }
            return effectTypes;
        }
    }
}

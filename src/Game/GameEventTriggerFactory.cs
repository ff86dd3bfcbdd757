/*
 * Picks the trigger class for a config's trigger type, gets an instance from the injection binder
 * and gives it the config it came from. The caller gets it back through the GameEventTrigger
 * interface.
 */
using BravoNor.Core.Data;
using strange.extensions.injector.api;

namespace BravoNor.Game
{
    /// <summary>
    /// Creates the trigger a trigger config names, configured and injected.
    /// </summary>
    public class GameEventTriggerFactory
    {
        [Inject]
        public IInjectionBinder Binder { private get; set; }

        public GameEventTrigger CreateTrigger(GameEventTriggerConfig config)
        {
            ConfigurableGameEventTrigger trigger = CreateForType(config.Type);
            // CreateForType returns the trigger without a config, so this assignment is what makes
            // every trigger leave here with its config set.
            trigger.Config = config;
            return trigger;
        }

        private ConfigurableGameEventTrigger CreateForType(GameEventTriggerType type)
        {
            switch (type)
            {
                case GameEventTriggerType.CardPlayed:
                    return Binder.GetInstance<CardPlayedTrigger>();
                case GameEventTriggerType.TurnEvent:
                    return Binder.GetInstance<TurnEventTrigger>();
                case GameEventTriggerType.FirstBlock:
                    return Binder.GetInstance<FirstBlockTrigger>();
                case GameEventTriggerType.PlayedAllCards:
                    return Binder.GetInstance<PlayedAllCardsTrigger>();
                case GameEventTriggerType.BeforeCombatWithBlock:
                    return Binder.GetInstance<BeforeCombatWithBlockTrigger>();
                case GameEventTriggerType.DrawSpecificCard:
                    return Binder.GetInstance<DrawSpecificCardTrigger>();
                // Both types map to one class; the assigned config is the only per-instance
                // difference made here.
                case GameEventTriggerType.AllInstancesOfPlayCard:
                case GameEventTriggerType.NewCards:
                    return Binder.GetInstance<AllInstancesOfPlayCardTrigger>();
                // Any trigger type not listed falls back to AllInstancesOfRecordTrigger.
                default:
                    return Binder.GetInstance<AllInstancesOfRecordTrigger>();
            }
        }
    }
}

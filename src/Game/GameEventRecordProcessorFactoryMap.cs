/*
 * Keeps two lookups from game event config type to processor factory: one for processors that run
 * before a record's animation is queued, and one for processors that run after. MapFactories fills
 * both, either when it is called or lazily on the first lookup, and gets each factory from the
 * injection binder. A lookup matches the config's exact runtime type. A config type with no entry
 * gets null from either getter, and a type mapped only before the animation gets null from the
 * post getter.
 */
using System;
using System.Collections.Generic;
using BravoNor.Core.Data;
using strange.extensions.injector.api;

namespace BravoNor.Game
{
    /// <summary>
    /// Which factory builds the processor of each game event config type: tutorial steps act
    /// before the record's animation is queued, quest goals count after it.
    /// </summary>
    public class GameEventRecordProcessorFactoryMap
    {
        /// <summary>
        /// Keyed by the config's runtime type; each config type mapped here sits in only one of the
        /// two maps.
        /// </summary>
        private readonly Dictionary<Type, GameEventRecordProcessorFactory> PreAnimationFactories = new Dictionary<Type, GameEventRecordProcessorFactory>();
        private readonly Dictionary<Type, GameEventRecordProcessorFactory> PostAnimationFactories = new Dictionary<Type, GameEventRecordProcessorFactory>();

        [Inject]
        public IInjectionBinder Binder { private get; set; }

        public void MapFactories()
        {
            MapPre<FTUEMessageConfig, FTUEMessageRecordProcessorFactory>();
            MapPre<DragCardToLaneTutorialConfig, DragCardToLaneTutorialRecordProcessorFactory>();
            MapPre<CombatTutorialConfig, CombatTutorialRecordProcessorFactory>();
            MapPre<ScrimEventConfig, ScrimEventRecordProcessorFactory>();
            MapPre<CutsceneEventConfig, CutsceneEventRecordProcessorFactory>();
            MapPre<PointerEventConfig, PointerEventRecordProcessorFactory>();
            MapPre<EnableSurprisePhaseConfig, EnableSurprisePhaseRecordProcessorFactory>();
            MapPre<HeroIntroductionConfig, HeroIntroductionRecordProcessorFactory>();
            MapPre<SuggestedActionConfig, SuggestedActionRecordProcessorFactory>();
            MapPre<DrawCardCalloutConfig, DrawCardCalloutRecordProcessorFactory>();
            MapPost<TelemetryEventConfig, TelemetryEventRecordProcessorFactory>();
            MapPost<PlayCardsQuestEventConfig, PlayCardsQuestEventRecordProcessorFactory>();
            MapPost<DestroyCardsQuestEventConfig, DestroyCardsQuestEventRecordProcessorFactory>();
            MapPost<DoHeroDamageAsFactionQuestEventConfig, DoHeroDamageAsFactionQuestEventRecordProcessorFactory>();
            MapPost<WinCriteriaQuestEventConfig, WinCriteriaQuestEventRecordProcessorFactory>();
            MapPost<WinPvENodeQuestEventConfig, WinPvENodeQuestEventRecordProcessorFactory>();
        }

        /// <summary>
        /// Null when the config has no processor that acts before the animation.
        /// </summary>
        public GameEventRecordProcessorFactory GetPreAnimationFactory(GameEventConfig config)
        {
            return Find(PreAnimationFactories, config);
        }

        /// <summary>
        /// Null when the config has no processor that acts after the animation. The map is filled
        /// on first use when MapFactories has not run.
        /// </summary>
        public GameEventRecordProcessorFactory GetPostAnimationFactory(GameEventConfig config)
        {
            return Find(PostAnimationFactories, config);
        }

        private GameEventRecordProcessorFactory Find(Dictionary<Type, GameEventRecordProcessorFactory> factories, GameEventConfig config)
        {
            // The lazy fill checks both maps together, so it runs only while neither has an entry.
            // Calling MapFactories directly fills both in one pass.
            if (PreAnimationFactories.Count == 0 && PostAnimationFactories.Count == 0)
            {
                MapFactories();
            }
            GameEventRecordProcessorFactory factory;
            // A null config yields null instead of throwing. The lookup uses GetType(), so a
            // subclass of a mapped config type doesn't match its base type's entry.
            return config != null && factories.TryGetValue(config.GetType(), out factory) ? factory : null;
        }

        private void MapPre<TConfig, TFactory>() where TFactory : GameEventRecordProcessorFactory
        {
            // Indexer assignment replaces an existing entry, so running MapFactories again
            // overwrites entries instead of throwing on a duplicate key.
            PreAnimationFactories[typeof(TConfig)] = Binder.GetInstance<TFactory>();
        }

        private void MapPost<TConfig, TFactory>() where TFactory : GameEventRecordProcessorFactory
        {
            PostAnimationFactories[typeof(TConfig)] = Binder.GetInstance<TFactory>();
        }
    }
}

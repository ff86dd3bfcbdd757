/*
 * Tests quest rules against an injection binder wired by hand instead of a running app. The tests
 * cover per-event goals deciding a quest's state, merging server progress into local progress, and
 * effect processing through constraints and incrementers. xUnit builds a new instance for each
 * test, so the constructor runs every time. It binds a dictionary-backed config service and the
 * progress services as singletons, clears held progress, registers quest "Q" with a Save event of
 * goal 3 and an Edit event of goal 2, and creates its progression. RecordedProgress captures the
 * amounts a processor reports.
 */
using System.Collections.Generic;
using System.Linq;
using BravoNor.Core.Data;
using BravoNor.Core.Services;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Data;
using BravoNor.Engine.Effects;
using BravoNor.Quests;
using BravoNor.Quests.QuestConstraints;
using strange.extensions.injector.impl;
using Xunit;
using ProgressionState = BravoNor.Engine.Data.QuestProgression.ProgressionState;

namespace Game.Tests.Quests
{
    public class QuestRuleTests
    {
        /// <summary>
        /// An unknown id returns an empty QuestConfig instead of null, so lookups of absent quests
        /// still get a config; Exists is what tells them apart.
        /// </summary>
        private class Quests : QuestDataService
        {
            public readonly Dictionary<string, QuestConfig> Configs = new Dictionary<string, QuestConfig>();

            public QuestConfig GetQuest(string questId)
            {
                QuestConfig config;
                return Configs.TryGetValue(questId, out config) ? config : new QuestConfig();
            }

            public bool Exists(string questId)
            {
                return Configs.ContainsKey(questId);
            }
        }

        /// <summary>
        /// Only RecordProgress does any work: it appends amounts in call order for the effect tests
        /// to compare. The two loaders return null.
        /// </summary>
        private class RecordedProgress : IHeroQuestProgressService
        {
            public readonly List<int> Amounts = new List<int>();

            public List<HeroQuestChainProgress> LoadHeroQuestProgresses() { return null; }
            public HeroQuestChainProgress GetProgressForHero(string heroId) { return null; }
            public void RecordProgress(string questId, int progress) { Amounts.Add(progress); }
        }

        private readonly InjectionBinder Binder = new InjectionBinder();
        private readonly Quests Configs = new Quests();

        public QuestRuleTests()
        {
            // ToValue binds this one Configs instance, so quests added to its dictionary after
            // binding are still seen.
            Binder.Bind<QuestDataService>().ToValue(Configs);
            Binder.Bind<HeroesQuestSettings>().To<HeroesQuestSettingsComponent>().ToSingleton();
            // ToInject(false) stops the binder from injecting into these ready-made persister
            // instances.
            Binder.Bind<LocalQuestProgressPersister>().ToValue(new LocalQuestProgressPersister()).ToInject(false);
            Binder.Bind<LocalQuestProgressDeltaPersister>().ToValue(new LocalQuestProgressDeltaPersister()).ToInject(false);
            Binder.Bind<BravoNor.Identity.UserService>().ToValue(null);
            Binder.Bind<QuestProvider>().To<NullQuestProvider>().ToSingleton();
            Binder.Bind<ClientQuestHolder>().ToSingleton();
            Binder.Bind<QuestProgressHolder>().To<QuestProgressHolderImpl>().ToSingleton();
            Binder.Bind<QuestProgressDeltaHolder>().To<QuestProgressDeltaHolderImpl>().ToSingleton();
            Binder.Bind<QuestProgressProvider>().To<QuestProgressProviderImpl>().ToSingleton();
            Binder.Bind<QuestProgressUtils>().ToSingleton();
            Binder.Bind<QuestDefinitionUtils>().ToSingleton();
            Binder.Bind<QuestProgressDtoTranslator>().ToSingleton();
            // Both holders are cleared before the quest is created, so each test's counts start at
            // zero whatever the holders load.
            Binder.GetInstance<QuestProgressHolder>().ClearProgress();
            Binder.GetInstance<QuestProgressDeltaHolder>().ClearProgress();
            Configs.Configs["Q"] = new QuestConfig
            {
                QuestId = "Q",
                QuestEvents = new List<QuestEventConfig>
                {
                    new SaveTeamQuestEventConfig { QuestId = "Q", EventId = "Save", Count = 3 },
                    new EditPowersQuestEventConfig { QuestId = "Q", EventId = "Edit", Count = 2 }
                }
            };
            // The config for "Q" must be registered before this call, because the progression's
            // events are named from it.
            Binder.GetInstance<QuestProgressProvider>().CreateQuestProgression(new ClientQuestData { Id = "Q", QuestType = QuestType.Normal });
        }

        [Fact]
        public void QuestReachesItsGoalOnlyWhenEveryEventReachesItsOwn()
        {
            var provider = Binder.GetInstance<QuestProgressProvider>();
            var utils = Binder.GetInstance<QuestProgressUtils>();

            // Save 5 overshoots its goal of 3, but Edit at 1 of 2 keeps the quest in progress.
            // Total progress sums the raw amounts, 5 + 1 = 6, which exceeds the goal of 3 + 2 = 5,
            // so a total at or above the goal does not by itself mean the goal is reached.
            provider.RecordPlayerProgress("Q", "Save", 5);
            provider.RecordPlayerProgress("Q", "Edit", 1);
            Assert.Equal(ProgressionState.InProgress, utils.GetUpdatedProgressionState("Q"));
            Assert.Equal(6, utils.GetTotalQuestProgress("Q"));
            Assert.Equal(5, Binder.GetInstance<QuestDefinitionUtils>().GetTotalQuestGoal("Q"));

            // Edit now reaches 2 of 2 and every event is at its goal, so the state becomes
            // GOAL_REACHED and the quest takes no more progress.
            provider.RecordPlayerProgress("Q", "Edit", 1);
            Assert.Equal(ProgressionState.GOAL_REACHED, utils.GetUpdatedProgressionState("Q"));
            Assert.False(utils.CanProgress("Q"));

            // A redeemed quest also takes no progress.
            provider.SetQuestProgressionState("Q", ProgressionState.REDEEMED);
            Assert.False(utils.CanProgress("Q"));
            // An id with no progression reports Complete.
            Assert.Equal(ProgressionState.Complete, provider.GetPlayerQuestProgressionState("unknown"));
        }

        [Fact]
        public void ServerProgressReplacesLocalProgressByEventOrderAndNamesNewEventsFromTheConfig()
        {
            var provider = Binder.GetInstance<QuestProgressProvider>();
            // This local Save progress of 1 is what the server answer must replace.
            provider.RecordPlayerProgress("Q", "Save", 1);
            var answer = new AwardedQuests();
            // The server's progress list is matched to events by position: index 0 is Save and
            // index 1 is Edit, in the config's event order.
            answer.Quests.Add(new IndividualQuest { Id = "Q", Progress = new List<int> { 3, 2 } });

            QuestProgress merged = Binder.GetInstance<QuestProgressDtoTranslator>().FromDto(answer, provider.GetAllPlayerProgress());

            var events = provider.GetQuestProgression("Q", merged).EventProgressions;
            // Save becomes 3, replacing the local 1 rather than adding to it. Edit, never recorded
            // locally, still gets its name from the config.
            Assert.Equal(new[] { "Save:3", "Edit:2" }, events.Select(e => e.EventName + ":" + e.Progress));
            QuestProgressDto sent = Binder.GetInstance<QuestProgressDtoTranslator>().ToDto(merged);
            // Converting back to a DTO keeps the same positional order.
            Assert.Equal(new[] { 3, 2 }, sent.QuestProgress.Single().Progress);
        }

        [Fact]
        public void EffectCountsOnlyWhenEveryConstraintMatchesAndAddsTheIncrementerAmount()
        {
            var recorded = new RecordedProgress();
            // With DamageIncrement, the processor reports each counted effect's damage amount for
            // "HQ".
            var processor = new QuestProcessor("HQ", new DamageIncrement(), recorded);
            var bigHits = new EffectConstraint();
            bigHits.AddConstraintData(new EffectDataConstraintData
            {
                Comparer = new EffectDataComparer { Field = "DamageAmount", ComparisonOperator = StatComparisonOperator.GreaterThanOrEqual, Value = 3 }
            });
            processor.AddConstraint(bigHits);
            // MatchType is bound after this constraint is built. The 5 and 6 cases below show the
            // constraint reads the match type when it checks an effect.
            var inPvp = new GameStateConstraint(Binder);
            Binder.Bind<BravoNor.MatchType>().ToValue(new BravoNor.MatchType());
            inPvp.AddConstraintData(new GameIsConstraintData { GameType = GameType.Pvp });

            // Damage 2 fails the >= 3 check, damage 4 passes and reports 4, and a heal fails the
            // damage-field constraint, so only 4 is recorded.
            processor.ProcessEffect(new DamageEffect { DamageAmount = 2 });
            processor.ProcessEffect(new DamageEffect { DamageAmount = 4 });
            processor.ProcessEffect(new HealEffect());

            Assert.Equal(new[] { 4 }, recorded.Amounts);
            // Once the pvp constraint is added, damage 5 is dropped because the fresh MatchType is
            // not pvp. After SetToPvpMatch, damage 6 passes both constraints and is recorded.
            processor.AddConstraint(inPvp);
            processor.ProcessEffect(new DamageEffect { DamageAmount = 5 });
            Binder.GetInstance<BravoNor.MatchType>().SetToPvpMatch();
            processor.ProcessEffect(new DamageEffect { DamageAmount = 6 });
            Assert.Equal(new[] { 4, 6 }, recorded.Amounts);
        }

        [Fact]
        public void InMatchQuestCountsRoutedEffectsWhoseSourceAndTargetMatchItsConstraints()
        {
            var recorded = new RecordedProgress();
            // The in-game quest bindings are added to this same binder, and the binder is bound as
            // IInjectionBinder so the in-game types can resolve through it.
            new BravoNor.Game.InGameQuestBinder().BindInjections(Binder);
            Binder.Bind<strange.extensions.injector.api.IInjectionBinder>().ToValue(Binder);
            Binder.Bind<BravoNor.Engine.ChannelLogger>().To<BravoNor.Common.ChannelLoggerServer>().ToSingleton();
            Binder.Bind<IHeroQuestProgressService>().ToValue(recorded);
            Binder.Bind<EffectRouter>().ToSingleton();
            Binder.Bind<EntityModel>().ToSingleton();
            Binder.Bind<InstanceManager>().ToSingleton();
            var model = Binder.GetInstance<EntityModel>();
            // There are three entities: a plant with attack 4, a plant with attack 1, and a
            // zombie.
            Entity strongPlant = model.CreateEntity(), weakPlant = model.CreateEntity(), zombie = model.CreateEntity();
            strongPlant.AddComponent(new Plants());
            strongPlant.AddComponent(new Attack { Value = 4 });
            weakPlant.AddComponent(new Plants());
            weakPlant.AddComponent(new Attack { Value = 1 });
            zombie.AddComponent(new Zombies());
            var quest = UnityEngine.ScriptableObject.CreateInstance<QuestDefinition>();
            quest.Trigger = QuestTriggerType.DoDamage;
            quest.Incrementer = QuestIncrementType.DamageDone;
            // Source constraints check the attacker's Attack (>= 3), and target constraints check
            // the faction of the entity hit (Zombies).
            quest.AddQuestConstraint(QuestConstraintType.Source, new AttackConstraintData { Attack = 3, Operator = StatComparisonOperator.GreaterThanOrEqual });
            quest.AddQuestConstraint(QuestConstraintType.Target, new FactionConstraintData { Faction = FactionType.Zombies });
            Binder.GetInstance<BravoNor.Game.ActiveInGameQuests>().ActivateQuest("HQ", quest);

            var router = Binder.GetInstance<EffectRouter>();
            // Only this route counts: the attack-4 plant hits the zombie. The weak plant fails the
            // source check, the plant-on-plant hit fails the target check, and the heal does not
            // match the DoDamage trigger.
            router.Route(new DamageEffect { SourceId = strongPlant.Id, TargetId = zombie.Id, DamageAmount = 2, Entities = model });
            router.Route(new DamageEffect { SourceId = weakPlant.Id, TargetId = zombie.Id, DamageAmount = 5, Entities = model });
            router.Route(new DamageEffect { SourceId = strongPlant.Id, TargetId = weakPlant.Id, DamageAmount = 7, Entities = model });
            router.Route(new HealEffect { SourceId = strongPlant.Id, TargetId = zombie.Id, HealAmount = 3, Entities = model });

            // The recorded amount is the damage done (2), not the source's attack of 4.
            Assert.Equal(new[] { 2 }, recorded.Amounts);
        }
    }
}

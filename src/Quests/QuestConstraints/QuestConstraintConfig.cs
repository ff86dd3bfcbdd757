/*
 * Defines the serializable data types that configure quest constraints and convert into the checks
 * those constraints run. Entity-query data yields EntityQuery objects, which EntityQueryConstraint
 * combines. Effect data yields EffectComparers for EffectConstraint, and game-state data yields
 * comparers built with the injection binder for GameStateConstraint. Container data such as
 * killed-by and entity-count builds one combined query from nested child data, and two comparer
 * classes read the match type or hero selection when matching.
 */
using System.Collections.Generic;
using BravoNor.Core.Data;
using BravoNor.Core.Systems.Utilities;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Dtos;
using BravoNor.Engine.Queries;
using BravoNor.Game;
using strange.extensions.injector.api;

namespace BravoNor.Quests.QuestConstraints
{
    /// <summary>
    /// Fallback constraint that is never met and ignores any data added to it.
    /// </summary>
    public class NullQuestConstraint : QuestConstraint
    {
        public override bool IsMet(Effect effect)
        {
            return false;
        }

        public override void AddConstraintData(QuestConstraintData data)
        {
        }
    }

    /// <summary>
    /// Base for data that nests child constraint data. The list starts empty so children can be
    /// appended right after construction.
    /// </summary>
    public abstract class  QueryContainerConstraintData
    {
        public QueryContainerConstraintData()
        {
            Constraints = new List<QuestConstraintData>();
        }

        public List<QuestConstraintData> Constraints
        {
            get;
            set;
        }


        /// <summary>
        /// Combines every child's query into one CompositeAllQuery. Each child is cast to
        /// EntityQueryConstraintData, so a child of another kind throws InvalidCastException.
        /// </summary>
        protected EntityQuery CreateQueryFromChildConstraints()
        {
            var compositeQuery = new CompositeAllQuery();

            foreach (var constraint in Constraints)
            {
                var entityQueryConstraintData = (EntityQueryConstraintData) constraint;
                var query = entityQueryConstraintData.ToEntityQuery();

                compositeQuery.AddQuery(query);
            }

            return compositeQuery;
        }
    }

    /// <summary>
    /// Matches by card guid. When Exclude is set, the guid query is wrapped in a NotQuery to invert
    /// it.
    /// </summary>
    [System.Serializable]
    public class CardIdConstraintData : QuestConstraintData, EntityQueryConstraintData
    {
        public bool Exclude
        {
            get;
            set;
        }

        public CardEntry CardEntry
        {
            get;
            set;
        }

        public string GetName()
        {
            return null;
        }

        public EntityQuery ToEntityQuery()
        {
            // CardEntry must be set before conversion, because its guid is read here.
            var cardGuidQuery = new CardGuidQuery
            {
                Guid = CardEntry.CardGuid
            };

            if (Exclude)
            {
                var notQuery = new NotQuery();
                notQuery.Query = cardGuidQuery;

                return notQuery;
            }

            return cardGuidQuery;
        }
    }
    /// <summary>
    /// Turns an integer subtype into a SubtypeQuery.
    /// </summary>
    [System.Serializable]
    public class SubtypeConstraintData : QuestConstraintData, EntityQueryConstraintData
    {
        public int SubType
        {
            get;
            set;
        }

        public string GetName()
        {
            return null;
        }

        public EntityQuery ToEntityQuery()
        {
            return new SubtypeQuery
            {
                Subtype = SubType
            };
        }
    }

    /// <summary>
    /// Tests faction by component presence: the faction is mapped to its component class, and the
    /// query checks that the entity has that component.
    /// </summary>
    [System.Serializable]
    public class FactionConstraintData : QuestConstraintData, EntityQueryConstraintData
    {
        public FactionType Faction
        {
            get;
            set;
        }

        public string GetName()
        {
            return null;
        }

        public EntityQuery ToEntityQuery()
        {
            var factionClass = FactionUtils.GetFactionClassType(Faction);
            return new HasComponentQuery(factionClass);
        }
    }

    /// <summary>
    /// Holds a ready-made query and a name. ToEntityQuery returns Query exactly as set, including
    /// null.
    /// </summary>
    [System.Serializable]
    public class GenericQueryConstraintData : QuestConstraintData, EntityQueryConstraintData
    {
        public string Name;

        public EntityQuery Query
        {
            get;
            set;
        }

        public string GetName()
        {
            return Name;
        }

        public EntityQuery ToEntityQuery()
        {
            return Query;
        }
    }

    /// <summary>
    /// Checks that the entity has a component of the given runtime type; the name is supplied by
    /// whoever configures it.
    /// </summary>
    [System.Serializable]
    public class HasComponentConstraintData : QuestConstraintData, EntityQueryConstraintData
    {
        public System.Type ComponentType;
        public string Name;

        public string GetName()
        {
            return Name;
        }

        public EntityQuery ToEntityQuery()
        {
            return new HasComponentQuery(ComponentType);
        }
    }

    /// <summary>
    /// The ability enum is converted to its int value for the query.
    /// </summary>
    [System.Serializable]
    public class NamedAbilityConstraintData : QuestConstraintData, EntityQueryConstraintData
    {
        public NamedTriggeredAbility Ability
        {
            get;
            set;
        }

        public string GetName()
        {
            return null;
        }

        public EntityQuery ToEntityQuery()
        {
            return new HasNamedAbilityQuery
            {
                Ability = (int) Ability
            };
        }
    }
    
    /// <summary>
    /// Compares an entity's attack against Attack using the chosen operator.
    /// </summary>
    [System.Serializable]
    public class AttackConstraintData : QuestConstraintData, EntityQueryConstraintData
    {
        public int Attack
        {
            get;
            set;
        }

        public StatComparisonOperator Operator
        {
            get;
            set;
        }

        public string GetName()
        {
            return null;
        }

        public EntityQuery ToEntityQuery()
        {
            return new AttackComparisonQuery
            {
                AttackValue = Attack,
                ComparisonOperator = Operator
            };
        }
    }

    /// <summary>
    /// Compares an entity's health against Health using the chosen operator.
    /// </summary>
    [System.Serializable]
    public class HealthConstraintData : QuestConstraintData, EntityQueryConstraintData
    {
        public int Health
        {
            get;
            set;
        }

        public StatComparisonOperator Operator
        {
            get;
            set;
        }

        public string GetName()
        {
            return null;
        }

        public EntityQuery ToEntityQuery()
        {
            return new HealthComparisonQuery
            {
                HealthValue = Health,
                ComparisonOperator = Operator
            };
        }
    }
    
    /// <summary>
    /// Compares an entity's sun cost against SunCost using the chosen operator.
    /// </summary>
    [System.Serializable]
    public class SunCountConstraintData : QuestConstraintData, EntityQueryConstraintData
    {
        public int SunCost
        {
            get;
            set;
        }

        public StatComparisonOperator Operator
        {
            get;
            set;
        }

        public string GetName()
        {
            return null;
        }

        public EntityQuery ToEntityQuery()
        {
            return new SunCostComparisonQuery
            {
                SunCost = SunCost,
                ComparisonOperator = Operator
            };
        }
    }

    /// <summary>
    /// Compares an entity's damage taken against DamageTaken using the chosen operator.
    /// </summary>
    [System.Serializable]
    public class DamageTakenConstraintData : QuestConstraintData, EntityQueryConstraintData
    {
        public int DamageTaken
        {
            get;
            set;
        }

        public StatComparisonOperator Operator
        {
            get;
            set;
        }

        public string GetName()
        {
            return null;
        }

        public EntityQuery ToEntityQuery()
        {
            return new DamageTakenComparisonQuery
            {
                DamageTakenValue = DamageTaken,
                ComparisonOperator = Operator
            };
        }
    }

    /// <summary>
    /// Builds the combined query from its child constraints and passes it to KilledByQuery as that
    /// query's inner Query.
    /// </summary>
    [System.Serializable]
    public class KilledByConstraintData : QueryContainerConstraintData, QuestConstraintData, EntityQueryConstraintData
    {
        public string GetName()
        {
            return "Killed By";
        }

        public EntityQuery ToEntityQuery()
        {
            var query = CreateQueryFromChildConstraints();

            return new KilledByQuery
            {
                Query = query
            };
        }
    }


    /// <summary>
    /// Passes its configured EffectDataComparer straight through as the effect comparer.
    /// </summary>
    [System.Serializable]
    public class EffectDataConstraintData : QuestConstraintData, EffectConstraintData
    {
        public EffectDataComparer Comparer
        {
            get;
            set;
        }

        public string GetName()
        {
            return "Effect Value";
        }

        public EffectComparer ToEffectComparer()
        {
            return Comparer;
        }
    }

    /// <summary>
    /// Builds a GrantedAbilityEffectComparer for the selected ability type.
    /// </summary>
    [System.Serializable]
    public class GrantedAbilityConstraintData : QuestConstraintData, EffectConstraintData
    {
        public GrantableAbilityType AbilityType
        {
            get;
            set;
        }

        public string GetName()
        {
            return "Granted Ability";
        }

        public EffectComparer ToEffectComparer()
        {
            var comparer = new GrantedAbilityEffectComparer();
            comparer.Abilitytype = AbilityType;

            return comparer;
        }
    }

    /// <summary>
    /// Game-state data that compares the turn count against Turn using the chosen operator.
    /// </summary>
    [System.Serializable]
    public class TurnCountContraintData : QuestConstraintData, GameStateConstraintData
    {
        public int Turn
        {
            get;
            set;
        }

        public StatComparisonOperator ComparisonOperator
        {
            get;
            set;
        }

        public string GetName()
        {
            return "Turn Count";
        }

        public EffectComparer ToComparer(IInjectionBinder binder)
        {
            var turnCountGetter = binder.GetInstance<TurnCountGetter>();

            // The stored turn is shifted down by one before comparison, so Turn 3 is compared as
            // 2. The getter is resolved from the binder each time ToComparer runs.
            var adjustedTurnCount = Turn - 1;
            return new TurnCountComparer(turnCountGetter, adjustedTurnCount, ComparisonOperator);
        }
    }

    /// <summary>
    /// Base for per-player checks. Each subclass supplies an entity query, and ToComparer wraps it
    /// in a PlayerComparer together with the faction and with a player entity finder and instance
    /// manager resolved from the binder.
    /// </summary>
    [System.Serializable]
    public abstract class PlayerConstraintData : QuestConstraintData, GameStateConstraintData
    {
        public FactionType Faction { get; set; }

        public abstract string GetName();
        protected abstract EntityQuery CreateQuery();

        public EffectComparer ToComparer(IInjectionBinder binder)
        {
            var query = CreateQuery();

            var instances = binder.GetInstance<InstanceManager>();

            var playerEntityFinder = binder.GetInstance<PlayerEntityFinder>();

            return new PlayerComparer(Faction, query, playerEntityFinder, instances);
        }
    }

    /// <summary>
    /// Applies a health comparison to the player entity chosen by Faction.
    /// </summary>
    [System.Serializable]
    public class PlayerHealthContraintData : PlayerConstraintData
    {
        public int Health
        {
            get;
            set;
        }

        public StatComparisonOperator ComparisonOperator
        {
            get;
            set;
        }

        public override string GetName()
        {
            return "Player Health";
        }

        protected override EntityQuery CreateQuery()
        {
            return new HealthComparisonQuery
            {
                HealthValue = Health,
                ComparisonOperator = ComparisonOperator
            };
        }
    }

    /// <summary>
    /// Applies a cards-in-hand count comparison to the player entity chosen by Faction.
    /// </summary>
    [System.Serializable]
    public class PlayerCardsInHandContraintData : PlayerConstraintData
    {
        public int NumCards
        {
            get;
            set;
        }

        public StatComparisonOperator ComparisonOperator
        {
            get;
            set;
        }

        public override string GetName()
        {
            return "Cards In Hand";
        }

        protected override EntityQuery CreateQuery()
        {
            return new CardsInHandQuery
            {
                NumCards = NumCards,
                ComparisonOperator = ComparisonOperator
            };
        }
    }

    /// <summary>
    /// Restricts by game type, resolving the MatchType instance when the comparer is built.
    /// </summary>
    [System.Serializable]
    public class GameIsConstraintData : QuestConstraintData, GameStateConstraintData
    {
        public GameType GameType
        {
            get;
            set;
        }

        public string GetName()
        {
            return null;
        }

        public EffectComparer ToComparer(IInjectionBinder binder)
        {
            var matchType = binder.GetInstance<MatchType>();
            
            return new GameTypeComparer(matchType, GameType);
        }
    }

    /// <summary>
    /// Ignores the effect and decides from the match type alone. Any always matches, Pve matches
    /// when the match is not PvP, and Pvp matches when it is. Any other GameType value never
    /// matches.
    /// </summary>
    public class GameTypeComparer : EffectComparer
    {
        private readonly MatchType MatchType;
        private readonly GameType ExpectedGameType;

        public GameTypeComparer(MatchType matchType, GameType expectedGameType)
        {
            MatchType = matchType;
            ExpectedGameType = expectedGameType;
        }

        public bool Matches(Effect effect)
        {
            return ExpectedGameType == GameType.Any
                   || (ExpectedGameType == GameType.Pve && !MatchType.IsPvp())
                   || (ExpectedGameType == GameType.Pvp && MatchType.IsPvp());
        }
    }

    /// <summary>
    /// Matches when the player's selected hero id equals the configured hero's id.
    /// </summary>
    [System.Serializable]
    public class SelectedHeroConstraintData : QuestConstraintData, GameStateConstraintData
    {
        public HeroEntry Hero
        {
            get;
            set;
        }

        public string GetName()
        {
            return "Player's Hero";
        }

        public EffectComparer ToComparer(IInjectionBinder binder)
        {
            var gameConfig = binder.GetInstance<GameConfig>();
                
            // Hero must be set; its id is captured as a string when the comparer is built.
            return new HeroIdComparer(Hero.HeroId, gameConfig.PlayerSelectionData);
        }
    }

    /// <summary>
    /// Ignores the effect and compares the configured hero id with the selection data's hero id
    /// using C# string equality, which is ordinal.
    /// </summary>
    public class HeroIdComparer : EffectComparer
    {
        readonly string HeroId;
        readonly PlayerSelectionData PlayerSelectionData;

        public HeroIdComparer(string heroId, PlayerSelectionData playerSelectionData)
        {
            HeroId = heroId;
            PlayerSelectionData = playerSelectionData;
        }

        public bool Matches(Effect effect)
        {
            return HeroId == PlayerSelectionData.HeroId;
        }
    }

    /// <summary>
    /// Builds the combined query from its children and passes it to EntityCountComparer, together
    /// with Count, the operator and an EntityFinder resolved from the binder.
    /// </summary>
    [System.Serializable]
    public class EntityCountContraintData : QueryContainerConstraintData, QuestConstraintData, GameStateConstraintData
    {
        public int Count
        {
            get;
            set;
        }

        public StatComparisonOperator ComparisonOperator
        {
            get;
            set;
        }

        public string GetName()
        {
            return "Object Count";
        }

        public EffectComparer ToComparer(IInjectionBinder binder)
        {
            var query = CreateQueryFromChildConstraints();
            var entityFinder = binder.GetInstance<EntityFinder>();

            return new EntityCountComparer(Count, ComparisonOperator, query, entityFinder);
        }
    }
}

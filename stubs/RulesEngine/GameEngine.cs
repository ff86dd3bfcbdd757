// Stand-in for the card-game rules engine: keeps one match in memory and resolves it with plain rules.
// Five lanes; a hero has 20 health; each turn both sides get sun equal to the turn number and draw a card
// (four to start). Zombies play, then plants play: a fighter goes into an empty lane on its side for its
// sun cost; tricks have no effect here and cannot be played. Then each lane fights: the two fighters hit
// each other at once, a fighter facing no one hits the enemy hero. A hero at 0 health loses (when both
// fall in the same lane, plants win), or concedes; the one record of the loser is GAME_OVER (a fighter's death is
// PlayerCardDestroyed). Every step is added to History as a record and its effect is routed.
using System;
using System.Collections.Generic;
using System.Linq;
using BravoNor.Engine.Components;
using BravoNor.Engine.Components.Data;
using BravoNor.Engine.Effects;
using BravoNor.Engine.Records;

namespace BravoNor.Engine
{
    public class GameEngine
    {
        public const int LaneCount = 5;
        public const int OpeningHandSize = 4;
        public const int MaxHandSize = 10;
        public const int HeroHealth = 20;

        private readonly List<Entity> Lanes = new List<Entity>();
        private Entity PlantHero;
        private Entity ZombieHero;
        // A fixed seed for every match's deck shuffle (the host's --seed); without one each match shuffles differently.
        public static int? ShuffleSeed;

        private Random Random = ShuffleSeed.HasValue ? new Random(ShuffleSeed.Value) : new Random();

        [Inject] public EntityModel Entities { get; set; }
        [Inject] public History History { get; set; }
        [Inject] public EffectCollection Effects { get; set; }
        [Inject] public EffectRouter Router { get; set; }
        [Inject] public CardEntityFactory CardFactory { get; set; }

        public int TurnNumber { get; private set; }
        public TurnPhase Phase { get; private set; }
        public int WinnerId { get; private set; } = -1;

        public bool IsGameOver
        {
            get { return Phase == TurnPhase.GameOver; }
        }

        public void SetRandomSeed(int seed)
        {
            Random = new Random(seed);
        }

        public Entity AddPlayer(string playerId, bool isPlants, IEnumerable<CardDefinition> deck)
        {
            Entity hero = Entities.CreateEntity();
            hero.AddComponent(new Player { PlayerId = playerId });
            hero.AddComponent(new Health { Max = HeroHealth, Current = HeroHealth });
            hero.AddComponent(new SuperBlocker());
            AddSide(hero, isPlants);
            Entity deckEntity = Entities.CreateEntity();
            var cards = deckEntity.AddComponent(new OrderedCardPool());
            hero.AddComponent(new DeckAssociation { DeckEntityId = deckEntity.Id });
            foreach (CardDefinition definition in deck)
            {
                cards.Entries.Add(new CardPoolEntry { EntityId = CreateCard(definition, isPlants).Id });
            }
            if (isPlants)
            {
                PlantHero = hero;
            }
            else
            {
                ZombieHero = hero;
            }
            return hero;
        }

        public Entity GetPlayer(bool plants)
        {
            return plants ? PlantHero : ZombieHero;
        }

        public List<Entity> GetLanes()
        {
            return Lanes;
        }

        public Entity GetFighterInLane(int laneIndex, bool plants)
        {
            return Entities.GetAllEntities().FirstOrDefault(e => e.HasComponent<Card>() && IsPlants(e) == plants
                && e.GetComponent<Location>().Zone == CardZone.Board && e.GetComponent<Location>().LaneIndex == laneIndex);
        }

        public void StartGame()
        {
            Emit(new DataBagRecord(RecordType.StartGame).Set(RecordKey.PlayerID, PlantHero.Id).Set(RecordKey.TargetID, ZombieHero.Id));
            for (int i = 0; i < LaneCount; i++)
            {
                Entity lane = Entities.CreateEntity();
                lane.AddComponent(new Lane { Index = i });
                Lanes.Add(lane);
                Emit(new DataBagRecord(RecordType.CreateLane).Set(RecordKey.ENTITY_ID, lane.Id).Set(RecordKey.LaneIndex, i));
            }
            foreach (Entity hero in new[] { ZombieHero, PlantHero })
            {
                Shuffle(GetDeck(hero).Entries);
                for (int i = 0; i < OpeningHandSize; i++)
                {
                    Draw(hero);
                }
            }
            BeginTurn(1);
        }

        /// <summary>The lanes where the player may put the card now; empty when it may not be played.</summary>
        public List<int> GetPlayableLanes(int playerEntityId, int cardEntityId)
        {
            return GetPlayableLanes(playerEntityId, cardEntityId, new Validator());
        }

        /// <summary>As above, with only the validator's checks besides a free lane.</summary>
        public List<int> GetPlayableLanes(int playerEntityId, int cardEntityId, Validator validator)
        {
            var lanes = new List<int>();
            Entity hero = Entities.GetEntityById(playerEntityId);
            Entity card = Entities.GetEntityById(cardEntityId);
            if (hero == null || card == null || !card.HasComponent<Fighter>() || (validator.CheckTurn && !IsBlockedOn(hero))
                || (validator.CheckCardInHand && !hero.GetComponent<Player>().Hand.Contains(cardEntityId))
                || (validator.CheckSunCost && card.GetComponent<SunCost>().Value > hero.GetComponent<Player>().Sun))
            {
                return lanes;
            }
            for (int i = 0; i < LaneCount; i++)
            {
                if (GetFighterInLane(i, IsPlants(hero)) == null)
                {
                    lanes.Add(i);
                }
            }
            return lanes;
        }

        public bool PlayCard(int playerEntityId, int cardEntityId, int laneIndex)
        {
            if (!GetPlayableLanes(playerEntityId, cardEntityId).Contains(laneIndex))
            {
                return false;
            }
            Entity hero = Entities.GetEntityById(playerEntityId);
            Entity card = Entities.GetEntityById(cardEntityId);
            Player player = hero.GetComponent<Player>();
            player.Sun -= card.GetComponent<SunCost>().Value;
            player.Hand.Remove(cardEntityId);
            card.GetComponent<Location>().Zone = CardZone.Board;
            card.GetComponent<Location>().LaneIndex = laneIndex;
            Emit(new DataBagRecord(RecordType.PlayCard).Set(RecordKey.PlayerID, hero.Id).Set(RecordKey.PlayedCardId, card.Id)
                .Set(RecordKey.CardGuid, card.GetComponent<Card>().Guid).Set(RecordKey.LaneIndex, laneIndex)
                .Set(RecordKey.TargetID, Lanes[laneIndex].Id).Set(RecordKey.SunCost, card.GetComponent<SunCost>().Value)
                .Set(RecordKey.Amount, player.Sun));
            Route(new PlayCardEffect { SourceId = card.Id, TargetId = Lanes[laneIndex].Id });
            return true;
        }

        /// <summary>Answers the main phase blocking the player; false when the player is not the one asked.</summary>
        public bool EndPhase(int playerEntityId)
        {
            Entity hero = Entities.GetEntityById(playerEntityId);
            if (hero == null || !IsBlockedOn(hero))
            {
                return false;
            }
            Effects.Pop();
            Emit(new DataBagRecord(RecordType.PlayerPhaseEnd).Set(RecordKey.PlayerID, hero.Id));
            Route(new PlayerPhaseEndEffect { TargetId = hero.Id });
            if (Phase == TurnPhase.ZombieMain)
            {
                StartMainPhase(TurnPhase.PlantMain, PlantHero);
            }
            else
            {
                ResolveCombat();
            }
            return true;
        }

        public void Concede(int playerEntityId)
        {
            Entity hero = Entities.GetEntityById(playerEntityId);
            if (hero == null || IsGameOver)
            {
                return;
            }
            Emit(new DataBagRecord(RecordType.Concede).Set(RecordKey.PlayerID, hero.Id));
            Route(new ConcedeEffect { TargetId = hero.Id });
            EndGame(hero);
        }

        private bool IsBlockedOn(Entity hero)
        {
            Effect top = Effects.Peek();
            return top is MainPhaseBlockingEffect && top.TargetId == hero.Id;
        }

        private void BeginTurn(int turnNumber)
        {
            TurnNumber = turnNumber;
            Emit(new DataBagRecord(RecordType.TurnStart).Set(RecordKey.TurnNumber, turnNumber));
            foreach (Entity hero in new[] { ZombieHero, PlantHero })
            {
                Route(new TurnStartEffect { TargetId = hero.Id });
                hero.GetComponent<Player>().Sun = turnNumber;
                Emit(new DataBagRecord(RecordType.GainSun).Set(RecordKey.PlayerID, hero.Id).Set(RecordKey.Amount, turnNumber));
                Route(new GainSunEffect { TargetId = hero.Id, Amount = turnNumber });
                if (turnNumber > 1)
                {
                    Draw(hero);
                }
            }
            StartMainPhase(TurnPhase.ZombieMain, ZombieHero);
        }

        private void StartMainPhase(TurnPhase phase, Entity hero)
        {
            Phase = phase;
            Emit(new DataBagRecord(RecordType.PhaseStart).Set(RecordKey.Phase, (int)phase).Set(RecordKey.PlayerID, hero.Id));
            Effects.Push(new MainPhaseBlockingEffect { TargetId = hero.Id });
        }

        private void ResolveCombat()
        {
            Phase = TurnPhase.Combat;
            Emit(new DataBagRecord(RecordType.PhaseStart).Set(RecordKey.Phase, (int)TurnPhase.Combat));
            Emit(new DataBagRecord(RecordType.CombatPhaseStart));
            for (int i = 0; i < LaneCount && !IsGameOver; i++)
            {
                Entity zombie = GetFighterInLane(i, false);
                Entity plant = GetFighterInLane(i, true);
                if (zombie == null && plant == null)
                {
                    continue;
                }
                Emit(new DataBagRecord(RecordType.LaneCombatStart).Set(RecordKey.LaneIndex, i).Set(RecordKey.TargetID, Lanes[i].Id));
                Route(new LaneCombatPreStartEffect { TargetId = Lanes[i].Id });
                // Both strikes are worked out before either lands, so the two fighters hit each other at once.
                Entity zombieTarget = plant ?? PlantHero;
                Entity plantTarget = zombie ?? ZombieHero;
                int zombieAttack = zombie == null ? 0 : zombie.GetComponent<Attack>().Value;
                int plantAttack = plant == null ? 0 : plant.GetComponent<Attack>().Value;
                DealDamage(zombie, zombieTarget, zombieAttack);
                DealDamage(plant, plantTarget, plantAttack);
                foreach (Entity fighter in new[] { zombie, plant })
                {
                    if (fighter != null && fighter.GetComponent<Health>().Current <= 0)
                    {
                        Destroy(fighter);
                    }
                }
                Emit(new DataBagRecord(RecordType.LaneCombatEnd).Set(RecordKey.LaneIndex, i).Set(RecordKey.TargetID, Lanes[i].Id));
                if (ZombieHero.GetComponent<Health>().Current <= 0)
                {
                    HeroDies(ZombieHero);
                }
                else if (PlantHero.GetComponent<Health>().Current <= 0)
                {
                    HeroDies(PlantHero);
                }
            }
            if (!IsGameOver)
            {
                BeginTurn(TurnNumber + 1);
            }
        }

        private void DealDamage(Entity source, Entity target, int amount)
        {
            if (source == null || amount <= 0)
            {
                return;
            }
            Health health = target.GetComponent<Health>();
            health.Current -= amount;
            Emit(new DataBagRecord(RecordType.Damage).Set(RecordKey.CauserID, source.Id).Set(RecordKey.TargetID, target.Id)
                .Set(RecordKey.DamageAmount, amount).Set(RecordKey.Health, health.Current));
            Route(new DamageEffect { SourceId = source.Id, TargetId = target.Id, DamageAmount = amount });
        }

        private void Destroy(Entity card)
        {
            card.GetComponent<Location>().Zone = CardZone.Discarded;
            Entity owner = IsPlants(card) ? PlantHero : ZombieHero;
            Emit(new PlayerCardDestroyedRecord().Set(RecordKey.TargetID, card.Id));
            Route(new DestroyCardEffect { TargetId = card.Id });
            Emit(new DataBagRecord(RecordType.DiscardFromPlay).Set(RecordKey.TargetID, card.Id).Set(RecordKey.PlayerID, owner.Id));
            Route(new DiscardFromPlayEffect { SourceId = card.Id, TargetId = owner.Id });
        }

        private void HeroDies(Entity hero)
        {
            EndGame(hero);
        }

        private void EndGame(Entity loser)
        {
            Entity winner = loser == PlantHero ? ZombieHero : PlantHero;
            Phase = TurnPhase.GameOver;
            WinnerId = winner.Id;
            Effects.Clear();
            Emit(new DataBagRecord(RecordType.GAME_OVER).Set(RecordKey.ENTITY_ID, loser.Id).Set(RecordKey.PlayerID, winner.Id));
            Route(new LoseEffect { TargetId = loser.Id });
        }

        private void Draw(Entity hero)
        {
            Player player = hero.GetComponent<Player>();
            List<CardPoolEntry> deck = GetDeck(hero).Entries;
            if (deck.Count == 0 || player.Hand.Count >= MaxHandSize)
            {
                return;
            }
            int cardId = deck[0].EntityId;
            deck.RemoveAt(0);
            player.Hand.Add(cardId);
            Entity card = Entities.GetEntityById(cardId);
            card.GetComponent<Location>().Zone = CardZone.Hand;
            Emit(new DataBagRecord(RecordType.DrawCard).Set(RecordKey.PlayerID, hero.Id).Set(RecordKey.TargetID, cardId)
                .Set(RecordKey.CardGuid, card.GetComponent<Card>().Guid));
            Route(new DrawCardEffect { SourceId = cardId, TargetId = hero.Id });
        }

        private Entity CreateCard(CardDefinition definition, bool isPlants)
        {
            Entity card = CardFactory.CreateCardEntity(definition);
            AddSide(card, isPlants);
            return card;
        }

        private static void AddSide(Entity entity, bool isPlants)
        {
            if (isPlants)
            {
                entity.AddComponent(new Plants());
            }
            else
            {
                entity.AddComponent(new Zombies());
            }
        }

        private static bool IsPlants(Entity entity)
        {
            return entity.HasComponent<Plants>();
        }

        private OrderedCardPool GetDeck(Entity hero)
        {
            return Entities.GetEntityById(hero.GetComponent<DeckAssociation>().DeckEntityId).GetComponent<OrderedCardPool>();
        }

        private void Shuffle(List<CardPoolEntry> cards)
        {
            for (int i = cards.Count - 1; i > 0; i--)
            {
                int j = Random.Next(i + 1);
                CardPoolEntry swap = cards[i];
                cards[i] = cards[j];
                cards[j] = swap;
            }
        }

        private void Route(Effect effect)
        {
            effect.Entities = Entities;
            Router.Route(effect);
        }

        private void Emit(DataBagRecord record)
        {
            History.AddRecord(record);
        }
    }
}

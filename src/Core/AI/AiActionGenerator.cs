/*
 * Plans the AI's whole phase up front into the action queue. It walks the hand once in cost order,
 * keeping a local sun budget and a set of lanes already claimed. For each chosen card it enqueues
 * a pooled play descriptor, and it finishes with one end-phase descriptor. No card is played here;
 * the executors act on the queue later, so every engine query during planning sees the board as it
 * was before any of these plays.
 */
using System.Collections.Generic;
using System.Linq;
using BravoNor.Core.AI.AiActions;
using BravoNor.Engine;
using BravoNor.Engine.Components;

namespace BravoNor.Core.AI
{
    /// <summary>
    /// Plans the AI's phase: it plays the dearest fighters it can pay for, each into an empty lane,
    /// first where an enemy fighter stands (to block it, best where it wins the fight), then the
    /// others; then it ends the phase.
    /// </summary>
    public class AiActionGenerator
    {
        [Inject]
        public GameEngine Engine { private get; set; }

        [Inject]
        public AiActionQueue Queue { private get; set; }

        [Inject]
        public InstanceManager Instances { private get; set; }

        public void EnqueueAiActions(int playerId)
        {
            Entity player = Engine.Entities.GetEntityById(playerId);
            bool isPlants = player.HasComponent<Plants>();
            int sun = player.GetComponent<Player>().Sun;
            // Lanes claimed earlier in this plan. The engine is not changed until execution, so
            // without this set two planned cards could pick the same lane.
            var usedLanes = new HashSet<int>();
            foreach (Entity card in GetFightersByCost(player))
            {
                int cost = card.GetComponent<SunCost>().Value;
                List<int> lanes = Engine.GetPlayableLanes(playerId, card.Id).Where(lane => !usedLanes.Contains(lane)).ToList();
                // A card that costs more than the remaining sun is skipped without ending the
                // loop, so a cheaper card later can still be played. For example, with 5 sun and
                // costs 4, 3, 1, it plays 4, skips 3 and plays 1.
                if (cost > sun || lanes.Count == 0)
                {
                    continue;
                }
                int lane = ChooseLane(card, lanes, isPlants);
                usedLanes.Add(lane);
                sun -= cost;
                var play = Instances.Get<PlayCardAiActionDescriptor>();
                play.PlayerId = playerId;
                play.CardId = card.Id;
                play.LaneIndex = lane;
                Queue.EnqueueAction(play);
            }
            // The end-phase action is enqueued even when no card is played.
            var endPhase = Instances.Get<EndPhaseAiActionDescriptor>();
            endPhase.PlayerId = playerId;
            Queue.EnqueueAction(endPhase);
        }

        private IEnumerable<Entity> GetFightersByCost(Entity player)
        {
            // Fighters are sorted by cost, then by attack, highest first. ToList fixes the order
            // before the caller iterates.
            return player.GetComponent<Player>().Hand.Select(id => Engine.Entities.GetEntityById(id))
                .Where(card => card.HasComponent<Fighter>())
                .OrderByDescending(card => card.GetComponent<SunCost>().Value)
                .ThenByDescending(card => card.GetComponent<Attack>().Value)
                .ToList();
        }

        private int ChooseLane(Entity card, List<int> lanes, bool isPlants)
        {
            // Starting at the first lane guarantees a result. Only a strictly higher score
            // replaces the current best, so on a tie the earliest lane wins.
            int best = lanes[0];
            int bestScore = int.MinValue;
            foreach (int lane in lanes)
            {
                // Passing !isPlants asks for the opposing side's fighter.
                Entity enemy = Engine.GetFighterInLane(lane, !isPlants);
                int score = 0;
                if (enemy != null)
                {
                    // An empty lane scores 0. A lane with an enemy scores 1, plus 2 if this card's
                    // attack kills the enemy and plus 1 if it survives the enemy's attack. For
                    // example, attack 3 against enemy health 2, and enemy attack 4 against own
                    // health 5, scores 4.
                    score = 1;
                    if (card.GetComponent<Attack>().Value >= enemy.GetComponent<Health>().Current)
                    {
                        score += 2;
                    }
                    if (enemy.GetComponent<Attack>().Value < card.GetComponent<Health>().Current)
                    {
                        score += 1;
                    }
                }
                if (score > bestScore)
                {
                    bestScore = score;
                    best = lane;
                }
            }
            return best;
        }
    }
}

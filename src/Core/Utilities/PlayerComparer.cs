/*
 * Tests an effect by running a stored entity query against the player entity of one faction, with
 * the effect and that player set on a query context borrowed from the InstanceManager for the
 * call.
 */
using BravoNor.Core.Systems.Utilities;
using BravoNor.Engine;

namespace BravoNor.Core.Utilities
{
    /// <summary>
    /// Runs the query on the hero of the given side; a side with no hero does not match.
    /// </summary>
    public class PlayerComparer : EffectComparer
    {
        private readonly FactionType Faction;
        private readonly EntityQuery Query;
        private readonly PlayerEntityFinder PlayerEntityFinder;
        private readonly InstanceManager Instances;

        public PlayerComparer(FactionType faction, EntityQuery query, PlayerEntityFinder playerEntityFinder, InstanceManager instances)
        {
            Faction = faction;
            Query = query;
            PlayerEntityFinder = playerEntityFinder;
            Instances = instances;
        }

        public bool Matches(Effect effect)
        {
            Entity player = PlayerEntityFinder.GetPlayer(Faction);
            if (player == null)
            {
                return false;
            }
            // The context is taken for each call and handed back through Return before the result
            // is returned, so its fields hold this effect and player only while Query runs.
            EntityQueryContext context = Instances.Get<EntityQueryContext>();
            context.Effect = effect;
            context.Target = player;
            bool matches = Query.Matches(player, context);
            Instances.Return(context);
            return matches;
        }
    }
}

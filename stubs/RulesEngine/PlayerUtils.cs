// Stand-in for the rules engine's BravoNor.Engine.PlayerUtils: cards join a player's side.
using BravoNor.Engine.Components;

namespace BravoNor.Engine
{
    public static class PlayerUtils
    {
        public static void AssociateCardsWithPlayer(Entity player, Entity[] cards)
        {
            foreach (Entity card in cards)
            {
                card.RemoveComponent<Plants>();
                card.RemoveComponent<Zombies>();
                if (player.HasComponent<Plants>())
                {
                    card.AddComponent(new Plants());
                }
                else
                {
                    card.AddComponent(new Zombies());
                }
            }
        }
    }
}

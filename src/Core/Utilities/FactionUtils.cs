using System;
using BravoNor.Engine;
using BravoNor.Engine.Components;

namespace BravoNor.Core.Utilities
{
    public static class FactionUtils
    {
        /// <summary>
        /// Invalid for an id no entity has.
        /// </summary>
        public static FactionType GetFactionType(EntityModel entityModel, int entityId)
        {
            Entity entity = entityModel.GetEntityById(entityId);
            return entity == null ? FactionType.Invalid : entity.GetFaction();
        }

        /// <summary>
        /// The component class that marks the entities of a side.
        /// </summary>
        public static Type GetFactionClassType(FactionType faction)
        {
            switch (faction)
            {
                case FactionType.Plants:
                    return typeof(Plants);
                case FactionType.Zombies:
                    return typeof(Zombies);
                default:
                    throw new ArgumentOutOfRangeException(nameof(faction), faction, "No side has this faction");
            }
        }
    }
}

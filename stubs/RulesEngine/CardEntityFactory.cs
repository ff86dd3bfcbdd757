// Stand-in for the rules engine's BravoNor.Engine.CardEntityFactory: creates card entities from the card definitions the match was given.
using System;
using System.Collections.Generic;
using BravoNor.Engine.Components;

namespace BravoNor.Engine
{
    public class CardEntityFactory
    {
        private readonly Dictionary<int, CardDefinition> Definitions = new Dictionary<int, CardDefinition>();

        [Inject] public EntityModel Entities { get; set; }

        /// <summary>A card in the deck, on no side yet.</summary>
        public Entity CreateCardEntity(CardDefinition definition)
        {
            Definitions[definition.Guid] = definition;
            Entity card = Entities.CreateEntity();
            card.AddComponent(new Card { Guid = definition.Guid });
            card.AddComponent(new SunCost { Value = definition.SunCost });
            card.AddComponent(new Location { Zone = CardZone.Deck });
            var subtypes = card.AddComponent(new Subtypes());
            subtypes.Values.AddRange(definition.Subtypes);
            if (definition.IsFighter)
            {
                card.AddComponent(new Fighter());
                card.AddComponent(new Attack { Value = definition.Attack });
                card.AddComponent(new Health { Max = definition.Health, Current = definition.Health });
            }
            else
            {
                card.AddComponent(new Burst());
            }
            return card;
        }

        /// <summary>Another copy of a card the match already holds.</summary>
        public Entity CreateCardEntity(int guid)
        {
            CardDefinition definition;
            if (!Definitions.TryGetValue(guid, out definition))
            {
                throw new ArgumentException("No card " + guid + " in this match");
            }
            return CreateCardEntity(definition);
        }
    }
}

// Stand-in for the rules engine's BravoNor.Engine.Components: the data parts of entities that the client reads and the stand-in's rules use.
using System.Collections.Generic;
using BravoNor.Engine.Components.Data;
using BravoNor.Game;

// The base of entity components; the client names it from BravoNor.Game.
namespace BravoNor.Game
{
    public abstract class Component
    {
    }
}

namespace BravoNor.Engine.Components
{
    /// <summary>Side marker of heroes and their cards.</summary>
    public class Plants : Component
    {
    }

    public class Zombies : Component
    {
    }

    /// <summary>A hero: the player of one side, with the sun it has to spend this turn.</summary>
    public class Player : Component
    {
        public string PlayerId;
        public int Sun;
        public readonly List<int> Hand = new List<int>();
    }

    /// <summary>A hero's link to the entity of its deck.</summary>
    public class DeckAssociation : Component
    {
        public int DeckEntityId;
    }

    /// <summary>A deck: its cards in draw order, the top first.</summary>
    public class OrderedCardPool : Component
    {
        public readonly List<CardPoolEntry> Entries = new List<CardPoolEntry>();
    }

    /// <summary>A hero's super-block charge rates.</summary>
    public class SuperBlocker : Component
    {
        public SuperBlockTable SuperBlockTable;
    }

    public class Card : Component
    {
        public int Guid;
    }

    public class Fighter : Component
    {
    }

    /// <summary>A one-time-effect card (trick).</summary>
    public class Burst : Component
    {
    }

    public class SunCost : Component
    {
        public int Value;
    }

    public class Attack : Component
    {
        public int Value;
    }

    public class Health : Component
    {
        public int Max;
        public int Current;
    }

    public class Subtypes : Component
    {
        public readonly List<int> Values = new List<int>();
    }

    public class Lane : Component
    {
        public int Index;
    }

    /// <summary>Where a card is: in the deck, in hand, in a lane (LaneIndex) or gone.</summary>
    public class Location : Component
    {
        public CardZone Zone;
        public int LaneIndex = -1;
    }

    public enum CardZone
    {
        Deck,
        Hand,
        Board,
        Discarded
    }
}

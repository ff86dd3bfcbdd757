using BravoNor.Engine;
using BravoNor.Engine.Components;

namespace BravoNor.Core.Data
{
    /// <summary>
    /// Win Wins matches of a kind, faction, hero and hero class; All, Colorless and an empty hero
    /// id mean any.
    /// </summary>
    public class WinCriteriaQuestEventConfig : QuestEventConfig
    {
        public int Wins;
        public GameType GameType = GameType.Any;
        public FactionType Faction = FactionType.All;
        public string HeroId = string.Empty;
        public CardColor Color = CardColor.Colorless;

        public override int GetGoal()
        {
            return Wins;
        }

        public override bool CouldBeCompletedInCombat()
        {
            return true;
        }
    }
}

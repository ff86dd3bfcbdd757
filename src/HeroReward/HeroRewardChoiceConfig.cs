using System.Collections.Generic;

namespace BravoNor.HeroReward
{
    /// <summary>
    /// A hero reward choice: the heroes the player may pick one of, and whether it is the first
    /// game's (FTUE) choice.
    /// </summary>
    public class HeroRewardChoiceConfig
    {
        public HeroRewardChoice Choice;
        public List<string> HeroIds = new List<string>();
        public bool IsFTUE;
    }
}

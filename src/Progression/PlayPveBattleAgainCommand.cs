namespace BravoNor.Progression
{
    /// <summary>
    /// Plays the battle just lost again; in the FTUE that is its current battle.
    /// </summary>
    public class PlayPveBattleAgainCommand : PlayNextBattleCommand
    {
        protected override ProgressionNode NodeToPlay(ProgressionNode played)
        {
            return played;
        }
    }
}

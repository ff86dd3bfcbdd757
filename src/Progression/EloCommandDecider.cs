namespace BravoNor.Progression
{
    /// <summary>
    /// A PvP match updates the PvP standing; any other match the PvE Elo.
    /// </summary>
    public class EloCommandDecider
    {
        [Inject]
        public MatchType MatchType { private get; set; }

        [Inject]
        public UpdatePvEEloExecutable UpdatePvEEloExecutable { private get; set; }

        [Inject]
        public UpdatePvPDataExecutable UpdatePvPDataExecutable { private get; set; }

        public virtual MatchResultExecutable Decide()
        {
            if (MatchType.IsPvp())
            {
                return UpdatePvPDataExecutable;
            }
            return UpdatePvEEloExecutable;
        }
    }
}

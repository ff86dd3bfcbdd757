namespace BravoNor.Social
{
    /// <summary>
    /// Presence states sent for the local player.
    /// </summary>
    public enum HeroesPresenceKey
    {
        // Special value that indicates that the current presence should not be overwritten
        KeepPreviousPresence,

        /// <summary>
        /// Default is a real presence value. KeepPreviousPresence, the zero value, is the one that
        /// means no change.
        /// </summary>
        Default,
        
        // Busy should be used when the player is in progress of something, like loading a screen 
        Busy,
        
        // Collection
        Collection,

        // Deck Editor
        DeckEditor,

        // Game
        GamePve,
        /// <summary>
        /// Split by faction and mode, so each screen reports a specific presence.
        /// </summary>
        GamePvePlant,
        GamePveZombie,
        GamePvp,
        GamePvpCasual,
        GamePvpRanked,
        LandingScreen,
        PvpSelectScreen,
        OpeningPacks,
        EndOfGameRewardFlow,
        Store
    }
}

namespace BravoNor.Game
{
    /// <summary>
    /// Which pieces a card view is built with. The shell is always built.
    /// </summary>
    public class CardViewConfiguration
    {
        public bool CardBack;
        public bool Avatar;
        public bool Frame;
        public bool TargetIcon;
        public bool Gravestone;
        public bool InHandSprite;
        public bool InGameEffects;
    }
}

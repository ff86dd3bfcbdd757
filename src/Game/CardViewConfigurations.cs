namespace BravoNor.Game
{
    /// <summary>
    /// How the match builds its card views: face up with art and frame, or as a card back.
    /// </summary>
    public static class CardViewConfigurations
    {
        public static CardViewConfiguration FaceUp()
        {
            return new CardViewConfiguration { Avatar = true, Frame = true, TargetIcon = true };
        }

        public static CardViewConfiguration FaceDown()
        {
            return new CardViewConfiguration { CardBack = true };
        }
    }
}

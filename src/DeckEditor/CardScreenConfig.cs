using System;

namespace BravoNor.DeckEditor
{
    /// <summary>
    /// What a card screen shows: the hero, the controller type resolved from the injector, and
    /// the data provider that fills and saves the deck.
    /// </summary>
    [Serializable]
    public class CardScreenConfig
    {
        public string HeroId;
        public Type DeckEditorControllerType;
        public CardScreenDataProvider DeckEditorDataProvider;
        public bool HideHudButtons;
    }
}

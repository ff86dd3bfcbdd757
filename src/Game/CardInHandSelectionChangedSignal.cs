/*
 * Signal carrying the input state when the selected hand card changes.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Game
{
    public class CardInHandSelectionChangedSignal : Signal<GameInputState>
    {
    }
}

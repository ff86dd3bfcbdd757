/*
 * A signal that carries a single bool to whatever listeners are bound.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Game
{
    public class ShowCardsInOpponentHandSignal : Signal<bool>
    {
    }
}

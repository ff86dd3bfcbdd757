/*
 * Signal with one int, the type the single card reward command injects as CardId.
 */
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.UI;
using BravoNor.Utilities;
using strange.extensions.signal.impl;

namespace BravoNor.GameOver
{
    public class ShowSingleCardRewardSignal : Signal<int>
    {
    }
}

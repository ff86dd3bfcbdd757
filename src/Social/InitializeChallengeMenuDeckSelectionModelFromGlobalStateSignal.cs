/*
 * Carries the model that the initialize command fills from stored state.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Social
{
    public class InitializeChallengeMenuDeckSelectionModelFromGlobalStateSignal : Signal<HeroesChallengeMenuDeckSelectionModel> { }
}

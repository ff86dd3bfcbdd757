/*
 * Declares the PvP signal types used for binding and injection. Each is an empty subclass of a
 * strange Signal, so the type itself tells one signal from another.
 */
using BravoNor.Core.Utilities;
using BravoNor.Engine.Dtos;

namespace BravoNor.PVP {

    public class StartNewPvpGameSignal : strange.extensions.signal.impl.Signal { }
    
    public class ShowPVPSignal : strange.extensions.signal.impl.Signal { }

    public class ShowPVPValidatedSignal : strange.extensions.signal.impl.Signal { }

    public class ShowMatchMakingSignal : strange.extensions.signal.impl.Signal { }

    public class SendMatchmakingRequestSignal : strange.extensions.signal.impl.Signal { }

    public class PvpGameInitSuccessSignal : strange.extensions.signal.impl.Signal { }

    /// <summary>
    /// Carries the GameError that PvpInitializeGameStateCommand stores on the game model.
    /// </summary>
    public class PvpGameInitFailureSignal : strange.extensions.signal.impl.Signal<GameError> { }

    public class SendCopernicusPvpRetrySignal : strange.extensions.signal.impl.Signal<ServerErrorResponseDto> { }

    public class MatchmakingViewDismissedAfterErrorSignal : strange.extensions.signal.impl.Signal { }

    public class WinGameWebResponseReceivedSignal : strange.extensions.signal.impl.Signal<bool> { }

    /// <summary>
    /// Dispatched by PvpDataService after each UpdatePvpData write.
    /// </summary>
    public class PvpDataChangedSignal : strange.extensions.signal.impl.Signal { }
}

/*
 * Turns a GameError into localized text in two steps. GetMessageKey maps the error code to one of
 * the key constants, then GetMessage passes that key through the injected LocalizationMapper.
 * Codes are checked in a fixed order, and any code without its own branch falls through to the PvP
 * server key.
 */
using BravoNor.Core.Utilities;
using BravoNor.Utilities;

namespace BravoNor.PVP {
    public class GameErrorMessageFactory {
        public const string MATCHMAKING_NETWORK_ERROR_KEY = "Matchmaking_Network_Error";
        public const string MATCHMAKING_SERVER_ERROR_KEY = "Matchmaking_Server_Error";
        
        public const string GAME_INIT_NETWORK_ERROR_KEY = "Game_Init_Network_Error";
        public const string GAME_INIT_SERVER_ERROR_KEY = "Game_Init_Server_Error";

        public const string PVP_SERVER_ERROR_KEY = "Pvp_Server_Error";
        public const string PVP_NETWORK_ERROR_KEY = "Pvp_Network_Error";
        

        public const string DEFAULT_ERROR_KEY = "Default_Error";

        [Inject]
        public LocalizationMapper Localizer { private get; set;}

        public virtual string GetMessage(GameError error) {
            string localizedMessageKey = GetMessageKey(error);
            string localizedError = Localizer.TranslateString(localizedMessageKey);
            return localizedError;
        }

        /// <summary>
        /// Codes are compared one at a time and the first match returns at once. A new code needs
        /// its own branch above the final return, or it gets the server key.
        /// </summary>
        public virtual string GetMessageKey(GameError error) {
            if (GameErrorCode.MatchmakingServerFailure == error.ErrorCode) {
                return MATCHMAKING_SERVER_ERROR_KEY;
            }
            
            if (GameErrorCode.MatchmakingNetworkFailure == error.ErrorCode) {
                return MATCHMAKING_NETWORK_ERROR_KEY;
            }
            
            if (GameErrorCode.GameInitServerFailure == error.ErrorCode) {
                return GAME_INIT_SERVER_ERROR_KEY;
            }

            if (GameErrorCode.GameInitNetworkFailure == error.ErrorCode) {
                return GAME_INIT_NETWORK_ERROR_KEY;
            }
            
            if (GameErrorCode.PvpModeNetworkFailure == error.ErrorCode) {
                return PVP_NETWORK_ERROR_KEY;
            }
            
            // This is the fallback for every code not matched above, so DEFAULT_ERROR_KEY is not
            // returned by this method.
            return PVP_SERVER_ERROR_KEY;
        }
    }
}

/*
 * Settings for a message: its key and how long it shows, 2 by default.
 */
namespace BravoNor.Game
{
    public class PlayNowOrLaterMessageConfig
    {
        public string MessageKey;
        public float ShowTime = 2f;
    }
}

/*
 * Unity view exposing a chat panel and sound names for incoming, outgoing and system messages.
 */
using AntFarm;
using strange.extensions.mediation.impl;

namespace BravoNor.Social
{
    public class HeroesChatView : View
    {
        public PlayerChatView PlayerChatView;

        public string IncomingMessageSound;
        public string OutgoingMessageSound;
        public string SystemMessageSound;
    }
}

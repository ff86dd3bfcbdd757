/*
 * Builds IHttp clients, either one built on the routine runner or the System.Net.Http one that
 * returns answers to the main thread through the action router. Both methods are virtual, so a
 * subclass can return other clients.
 */
using BravoNor.Engine.Utilities;

namespace BravoNor.Multiplayer.Networking
{
    public class HttpFactory
    {
        [Inject]
        public IRoutineRunner RoutineRunner { private get; set; }

        [Inject]
        public IActionRouter ActionRouter { private get; set; }

        public virtual IHttp CreateUsingOnlyUnity()
        {
            return new UnityHttp(RoutineRunner);
        }

        public virtual IHttp CreateWithoutUsingUnity()
        {
            return new NotUnityHttp(ActionRouter);
        }
    }
}

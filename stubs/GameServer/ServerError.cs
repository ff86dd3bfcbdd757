// Part of the game server stand-in: an error answer, its HTTP status and the error code the client maps.
using System;

namespace GameServer
{
    public class ServerError : Exception
    {
        public readonly int Status;
        public readonly string Code;

        public ServerError(int status, string code, string detail) : base(detail)
        {
            Status = status;
            Code = code;
        }
    }
}

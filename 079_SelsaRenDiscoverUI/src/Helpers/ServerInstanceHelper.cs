/*
 * Maps a discovery outcome to a ServerStatus. A returned instance becomes Online or LoginError by
 * its CanConnect flag, and an exception is classified by its Number code.
 */
using SelsaRen.Common.Discovery;
using SelsaRen.Discover.UI.Enums;
using SelsaRen.Discover.UI.Extensions;

namespace SelsaRen.Discover.UI.Helpers
{
    public class ServerInstanceHelper
    {
        /// <summary>
        /// Gets the server status.
        /// </summary>
        public static ServerStatus GetServerStatus(ServiceInstance instance)
        {
            return instance.CanConnect ? 
                ServerStatus.Online : 
                ServerStatus.LoginError;
        }

        /// <summary>
        /// Gets the server status.
        /// </summary>
        public static ServerStatus GetServerStatus(ServerInstanceException ex)
        {
            // Only these two codes are told apart; any other number falls back to Unknown.
            switch (ex.Number)
            {
                case ExceptionCodes.UnableToConnect: 
                    return ServerStatus.Offline;
                case ExceptionCodes.LoginRejected: 
                    return ServerStatus.LoginError;
                default:
                    return ServerStatus.Unknown;
            }
        }
    }
}

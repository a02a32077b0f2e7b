/*
 * Carries the server, login and trusted-connection settings for a database connection.
 */
using System;

namespace SelsaRen.Common.Documenter.Classes
{
    public class ConnectionValues
    {
        /// <summary>
        /// The properties are get-only, so these values cannot change after construction.
        /// </summary>
        public ConnectionValues(string server, string user, string password, Boolean trustedConnection)
        {
            this.Server = server;
            this.User = user;
            this.Password = password;
            this.TrustedConnection = trustedConnection;
        }

        public String Password { get; }

        public String Server { get; }

        public Boolean TrustedConnection { get; }

        public String User { get; }
    }
}

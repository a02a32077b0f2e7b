/*
 * Adds a machine name and IP address to the login data, so one object both locates a monitored
 * machine and drives impersonation.
 */
using SelsaRen.Monitor.Core.Sql;

namespace SelsaRen.Monitor.Core.Wmi
{
    public class WmiConnectionParams : LoginInfo
    {
        #region Constructors

        /// <summary>
        /// The base constructor splits a Domain\Username value into its parts.
        /// </summary>
        public WmiConnectionParams(string machineName, string ip, string username, string password)
            : base(username, password)
        {
            MachineName = machineName;
            IP = ip;
        }

        #endregion

        #region Properties

        public string IP { get; private set; }

        public string MachineName { get; private set; }

        #endregion
    }
}

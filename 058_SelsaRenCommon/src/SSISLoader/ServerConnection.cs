using System.Globalization;
using SelsaRen.Common.SSISLoader.Properties;

namespace SelsaRen.Common.SsisLoader
{
    /// <summary>
    /// Description of connection to the server
    /// </summary>
    public abstract class ServerConnection : Connection
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="serverName">Name of the server to connect</param>
        protected ServerConnection(string serverName)
        {
            // A name made only of whitespace is rejected, but a valid name is stored untrimmed.
            if (serverName.Trim().Length > 0)
            {
                ServerName = serverName;
            }
            else
            {
                // The invalid name is put into the message of the critical BadDataFormat
                // exception.
                throw new SsisPackageComparisonEngineException(ExceptionType.BadDataFormat, ExceptionSeverity.CriticalError, string.Format(CultureInfo.InvariantCulture, Resources.INVALIDSERVERNAME, serverName));
            }
        }

        /// <summary>
        /// Name of the server
        /// </summary>
        public string ServerName { get; set; }
    }
}

using SelsaRen.Common.SsisLoader.Properties;
using System;
using System.Globalization;

namespace SelsaRen.Common.SsisLoader
{
    /// <summary>
    /// Represents a connection to a <see cref="Server"/>
    /// </summary>
    public abstract class ServerConnection : Connection
    {
        #region Fields

        private string serverName;
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ServerConnection"/> class.
        /// </summary>
        /// <param name="serverName">The server name.</param>
        protected ServerConnection(string serverName)
        {
            // A name that is empty or only whitespace is rejected. A null name throws
            // NullReferenceException before the check is made. The stored name is not trimmed.
            if (serverName.Trim().Length > 0)
            {
                this.serverName = serverName;
            }
            else
            {
                throw new SsisPackageComparisonEngineException(ExceptionType.BadDataFormat, ExceptionSeverity.CriticalError, string.Format(CultureInfo.InvariantCulture, Resources.INVALIDSERVERNAME, serverName));
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the server name.
        /// </summary>
        public string ServerName
        {
            get { return serverName; }
            // The setter skips the blank-name check done in the constructor.
            set { serverName = value; }
        }
        #endregion
    }
}

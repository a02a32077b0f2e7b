using System;

namespace SelsaRen.Common.Scripting
{
    /// <summary>
    /// Exception that may throw when trying to open connection.
    /// </summary>
    public sealed class OpenConnectionException : ApplicationException
    {
        private readonly string m_connectionString = string.Empty;

        /// <summary>
        /// Connection string used for opening the connection.
        /// </summary>
        public string ConnectionString
        {
            get { return m_connectionString; }
        }

        /// <summary>
        /// Create new instance of the OpenConnectionException class.
        /// </summary>
        /// <param name="connectionString">Connection string</param>
        /// <param name="innerException">Inner exception</param>
		public OpenConnectionException(string connectionString, Exception innerException)
			: base(string.Format(System.Globalization.CultureInfo.InvariantCulture, Properties.Resources.CANTCONNECTTODATABASE), innerException)
		{
			// The connection string is kept as given and may be null. The message does not include
			// it.
			this.m_connectionString = connectionString;
		}
    }
}

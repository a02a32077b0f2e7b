/*
 * Records one executed query (server, connection string, who ran it, when, how long, status,
 * target and SQL text) as an object that XmlSerializer can read and write. Connection and
 * QueryText are kept out of the XML directly and pass through companion properties instead.
 * ConnectionEncrypted swaps the connection string's password through a shared EncryptionHelper on
 * the way out and back on the way in. QueryTextCDATA wraps the SQL in a CDATA section.
 */
using System;
using System.Data.SqlClient;
using System.Xml;
using System.Xml.Serialization;
using SelsaRen.Complete.Helpers;

namespace SelsaRen.Complete.ExecutedQueries
{
	public class ExecutedQuery
	{
	    private string m_serverName;
		private string m_connection;
	    private string m_execBy;
		private DateTime m_execDate;
		private string m_queryDuration;
		private string m_execStatus;
		private string m_execAgainst;
		private string m_queryText;
        /// <summary>
        /// One static helper is shared by all instances, and both directions of ConnectionEncrypted
        /// go through it, so a written password has to be readable by the same helper.
        /// </summary>
        private static readonly EncryptionHelper s_encrypter = new EncryptionHelper();

		/// <summary>
		/// XmlSerializer needs a public parameterless constructor to create instances before it
		/// fills the properties.
		/// </summary>
		public ExecutedQuery()
		{
        }

        public ExecutedQuery(string serverName, string connection, string executedBy, DateTime executedDate, string queryDuration, string executedStatus, string executedAgainst, string queryText)
		{
            ServerName = serverName;
            Connection = connection;
            ExecBy = executedBy;
            ExecDate = executedDate;
            QueryDuration = queryDuration;
            ExecStatus = executedStatus;
            ExecAgainst = executedAgainst;
            QueryText = queryText;
        }

        [XmlElement("ServerName")]
        public string ServerName
        {
            get
            {
                return m_serverName;
            }
            set
            {
                m_serverName = value;
            }
        }

		/// <summary>
		/// Kept out of the XML so the plain connection string is never written; ConnectionEncrypted
		/// is serialized under the "Connection" element instead.
		/// </summary>
		[XmlIgnore]
		public string Connection
		{
            get
            {
                return m_connection;
            }
            set
            {
                m_connection = value;
            }
        }
		
		[XmlElement("Connection")]
		public string ConnectionEncrypted
        {
            get
            {
                // Parsing with SqlConnectionStringBuilder means only the Password value changes,
                // and ToString rebuilds the rest. Unlike the setter, this runs whether or not
                // IntegratedSecurity is set.
                SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(m_connection);
                builder.Password = s_encrypter.EncryptToString(builder.Password);

                return builder.ToString();
            }
				
			set
			{
                // This runs when XML is read back. m_connection ends up holding the decrypted
                // connection string, which the Connection property then returns as is.
                SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(value);

                // If the connection is not integrated decrypt password
                if (!builder.IntegratedSecurity)
                    builder.Password = s_encrypter.DecryptString(builder.Password);

                m_connection = builder.ToString();
            }
		}

        [XmlElement("ExecBy")]
        public string ExecBy
        {
            get
            {
                return m_execBy;
            }
            set
            {
                m_execBy = value;
            }
        }

		[XmlElement("ExecDate")]
		public DateTime ExecDate
        {
            get
            {
                return m_execDate;
            }
            set
            {
                m_execDate = value;
            }
        }
		
		[XmlElement("QueryDuration")]
		public string QueryDuration
        {
            get
            {
                // Only the getter trims, so the stored value stays whole while readers and the XML
                // see at most 12 characters, e.g. "00:00:01.2345678" reads as "00:00:01.234".
                if (m_queryDuration.Length <= 12)
                    return m_queryDuration;

                return m_queryDuration.Substring(0, 12);
            }
            
			set
			{
                m_queryDuration = value;
            }
        }
		
		[XmlElement("ExecStatus")]
		public string ExecStatus
        {
            get
            {
                return m_execStatus;
            }
            set
            {
                m_execStatus = value;
            }
        }
		
		[XmlElement("ExecAgainst")]
		public string ExecAgainst
        {
            get
            {
                return m_execAgainst;
            }
            set
            {
                m_execAgainst = value;
            }
        }

        [XmlIgnore]
		public string QueryText
        {
            get
            {
                return m_queryText;
            }
            set
            {
                m_queryText = value;
            }
        }

        [XmlElement("QueryText")]
        public XmlCDataSection QueryTextCDATA
        {
            get
            {
                // The new XmlDocument only serves to create the CDATA node, which keeps characters
                // like < and & in the SQL unescaped.
                return new XmlDocument().CreateCDataSection(this.QueryText);
            }
            set
            {
                // Bare line feeds from the XML become CRLF, so "a\nb" is stored as "a\r\nb".
                this.QueryText = value.Value.Replace("\n", "\r\n");
            }
        }
    }
}

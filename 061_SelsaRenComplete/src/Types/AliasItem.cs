/*
 * Plain data holder that pairs an alias with a fully qualified object: server, database, schema
 * and object name. All five values are strings, stored exactly as given with no checks.
 */
namespace SelsaRen.Complete.Types
{
    public class AliasItem
    {
        private string m_serverName;
        private string m_databaseName;
        private string m_schemaName;
        private string m_objectName;
        private string m_alias;

        /// <summary>
        /// Public and parameterless, so an item can be created first and filled through the
        /// setters. Until then every field is null.
        /// </summary>
        public AliasItem()
        {
        }

        /// <summary>
        /// Internal, so only code in the same assembly can build a filled item in one call. The
        /// arguments are written straight to the fields.
        /// </summary>
        internal AliasItem(string serverName, string databaseName, string schemaName, string objectName, string alias)
        {
            m_serverName = serverName;
            m_databaseName = databaseName;
            m_schemaName = schemaName;
            m_objectName = objectName;
            m_alias = alias;
        }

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

        public string DatabaseName
        {
            get
            {
                return m_databaseName;
            }
            set
            {
                m_databaseName = value;
            }
        }

        public string SchemaName
        {
            get
            {
                return m_schemaName;
            }
            set
            {
                m_schemaName = value;
            }
        }

        public string ObjectName
        {
            get
            {
                return m_objectName;
            }
            set
            {
                m_objectName = value;
            }
        }

        public string Alias
        {
            get
            {
                return m_alias;
            }
            set
            {
                m_alias = value;
            }
        }
    }
}

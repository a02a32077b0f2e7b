namespace SelsaRen.Common.Formatting.Autocomplete.Types
{
	/// <summary>
	/// Database info
	/// </summary>
	public class DatabaseInfo
	{
		/// <summary>
		/// Defines server name
		/// </summary>
		private readonly string m_serverName;

		/// <summary>
		/// Defines db name
		/// </summary>
		private readonly string m_databaseName;

		/// <summary>
        /// Defines objects count
        /// </summary>
        private readonly int m_objectsCount;

		/// <summary>
		/// Initialize instance of <see cref="DatabaseInfo"/>
		/// </summary>
		/// <param name="serverName">The server name</param>
		/// <param name="databaseName">The database name</param>
		public DatabaseInfo(string serverName, string databaseName)
		{
			// With this constructor ObjectsCount stays 0, so a count of 0 may mean an empty
			// database or one whose count was never given.
			m_serverName = serverName;
			m_databaseName = databaseName;
		}

        /// <summary>
        /// Initialize instance of <see cref="DatabaseInfo"/>
        /// </summary>
        /// <param name="serverName">The server name</param>
        /// <param name="databaseName">The database name</param>
        /// <param name="objectsCount">The number of objects in database</param>
        public DatabaseInfo(string serverName, string databaseName, int objectsCount)
        {
            m_serverName = serverName;
            m_databaseName = databaseName;
            // The count is stored as given; no range check is made, so negative values pass
            // through.
            m_objectsCount = objectsCount;
        }

		/// <summary>
		/// Gets the server name
		/// </summary>
		public string ServerName
		{
			get { return m_serverName; }
		}

		/// <summary>
		/// Gets the database name
		/// </summary>
		public string DatabaseName
		{
			get { return m_databaseName; }
		}

        /// <summary>
        /// Gets the number of objects defined in the database
        /// </summary>
        public int ObjectsCount
        {
            get { return m_objectsCount; }
        }
	}
}

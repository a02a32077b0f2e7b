namespace SelsaRen.Common.Formatting.Autocomplete.Types
{
	/// <summary>
	/// Represent database info
	/// </summary>
	public class DatabaseInfo
	{
		#region **** Public ****
		#region **** Constructors ****
		/// <summary>
		/// Initialize new instance of <see cref="DatabaseInfo"/> class.
		/// </summary>
		/// <param name="serverName">the server name</param>
		/// <param name="databaseName">the database name</param>
		public DatabaseInfo(string serverName, string databaseName)
		{
			// ObjectsCount stays 0 with this constructor, so 0 does not tell an empty database
			// from an uncounted one.
			this.ServerName = serverName;
			this.DatabaseName = databaseName;
		}

		/// <summary>
		/// Initialize new instance of <see cref="DatabaseInfo"/> class.
		/// </summary>
		/// <param name="serverName">the server name</param>
		/// <param name="databaseName">the database name</param>
		/// <param name="objectsCount">the objects count</param>
		public DatabaseInfo(string serverName, string databaseName, int objectsCount)
		{
			this.ServerName = serverName;
			this.DatabaseName = databaseName;
			this.ObjectsCount = objectsCount;
		}
		#endregion

		#region **** Properties ****
		/// <summary>
		/// Gets the database name
		/// </summary>
		public string DatabaseName { get; }

		/// <summary>
		/// Gets the objects count
		/// </summary>
		public int ObjectsCount { get; }

		/// <summary>
		/// Gets the server name
		/// </summary>
		public string ServerName { get; }
		#endregion
		#endregion
	}
}

namespace SelsaRen.Common.Formatting.Autocomplete.Types.Hints
{
	using Scripting;
	using Types.DataSources;

	/// <summary>
	/// Hint for databases
	/// </summary>
	internal class DatabaseHint : BaseHint
    {
        /// <summary>
		/// Database description
		/// </summary>
		private readonly DbDescription m_dbDescription = null;
		
		/// <summary>
		/// Link to autocomplete instance
		/// </summary>
		private readonly Autocomplete m_autocomplete = null;

		/// <summary>
		/// Initializes a new instance of the <see cref="DatabaseHint"/> class
		/// </summary>
		/// <param name="autocomplete">Autocomplete instance</param>
		/// <param name="dbDescription">Database description</param>
		/// <param name="dataSource">Data source</param>
		/// <param name="parent">Parent</param>
		public DatabaseHint(Autocomplete autocomplete, DbDescription dbDescription, HintDataSource dataSource, IHint parent)
			: base(HintType.Database, dataSource, parent)
		{
			m_dbDescription = dbDescription;
			m_autocomplete = autocomplete;
		}

        /// <summary>
        /// Gets display name
        /// </summary>
        public override string DisplayName => DbDescription.Name;

		/// <summary>
		/// Gets hint description
		/// </summary>
		public override string Description => string.Empty;

        /// <summary>
		/// Gets a bool value indicated a present of child
		/// </summary>
		public override bool HasChilds => true;

        /// <summary>
		/// Gets database description
		/// </summary>
		public DbDescription DbDescription => m_dbDescription;

        /// <summary>
		/// Gets a value indicating whether quoted name allowed
		/// </summary>
		internal override bool IsAllowedQuoteName => true;

        /// <summary>
		/// Load sub items
		/// </summary>
		internal override void LoadSubItems()
		{
			// The scripting source is looked up through the connection for this database, so
			// children come from that database, not the current one.
			IScripting scripting = m_autocomplete.DatabaseConnectionManager.GetDatabaseConnectionData
				(m_autocomplete.ConnectionStringManager.GetConnectionString(DbDescription),
				 m_dbDescription.Name).ScriptingHintDataSource.Scripting;
			
			if (scripting != null)
			{
				// Version values under 90 list users as owners, and the rest list schemas; both
				// kinds of child are added as schema-level items.
				if (DbDescription.ServerVersion < 90)
				{
					foreach (SqlUser user in scripting.Users)
					{
						Childs.Add(new OwnerHint(scripting, user, DataSource, this));
					}
				}
				else
				{
					foreach (Sql2005Schema schema in scripting.Schemas)
					{
						Childs.Add(new SchemaHint(scripting, schema, DataSource, this));
					}
				}
			}
		}

		/// <summary>
		/// Checks on partial name
		/// </summary>
		/// <param name="partialName">Partial name</param>
		/// <param name="isQuotedName">True if name is quoted</param>
		/// <returns>true - if this with pass partial name</returns>
		internal override bool CheckOnPartialName(string partialName, bool isQuotedName)
		{
			return CheckOnPartialName(DbDescription.Name, partialName, true, isQuotedName);
		}
		
		/// <summary>
		/// Checks on pass name
		/// </summary>
		/// <param name="name">Name</param>
		/// <returns>true - if check ok</returns>
		internal override bool CheckOnObjectName(ObjectName name)
		{
			// A database matches only a name with no database, schema or object part.
			return string.IsNullOrEmpty(name.DatabaseName) && string.IsNullOrEmpty(name.SchemaName) && string.IsNullOrEmpty(name.Name) && true;
		}
	}
}

/*
 * Represents one database in the autocomplete tree and matches typed text against the database
 * name. When its children are loaded, it asks the Autocomplete's connection managers for this
 * database's scripting data source. It then adds one child per owner or schema, depending on the
 * server version. The Autocomplete instance is kept only for this lazy load.
 */
using System;
using SelsaRen.Common.Formatting.Autocomplete.Helpers;
using SelsaRen.Common.Formatting.Autocomplete.Types.DataSources;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Scripting.DataSources;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.Hints
{
    /// <summary>
    /// Represents the database hint. 
    /// </summary>
    internal class DatabaseHint : BaseHint
    {		
		private readonly Autocomplete m_autocomplete;

		/// <summary>
		/// Creates a new database hint.
		/// </summary>
		/// <param name="autocomplete">The Autocomplete.</param>
		/// <param name="dbDescription">The database description.</param>
		/// <param name="dataSource">The database data source.</param>
		/// <param name="parent">The parent hint.</param>
        public DatabaseHint(Autocomplete autocomplete, DbDescription dbDescription, HintDataSource dataSource, IHint parent)
            : base(HintType.Database, dataSource, parent)
        {
            DbDescription = dbDescription;
			m_autocomplete = autocomplete;
        }

		/// <summary>
		/// Gets the database description.
		/// </summary>
		public DbDescription DbDescription { get; }
		public override string Description
        {
            get { return string.Empty; }
        }
        public override string DisplayName
        {
            get { return DbDescription.Name; }
        }
        public override bool HasChilds
        {
            get { return true; }
        }
        internal override bool IsAllowedQuoteName
        {
            get { return true; }
        }

        /// <summary>
        /// Matches only a name with no database, schema or object part whose server part equals
        /// this database's server name, ignoring case; e.g. a name holding only server "S1" matches
        /// a database on server "s1".
        /// </summary>
        internal override bool CheckOnObjectName(ObjectName inName)
        {
            bool emptyDatabase = string.IsNullOrEmpty(inName.DatabaseName);
            bool emptySchema = string.IsNullOrEmpty(inName.SchemaName);
            bool emptyName = string.IsNullOrEmpty(inName.Name);
            bool databaseNamesEqual = DbDescription.ServerName.Equals(inName.ServerName, StringComparison.OrdinalIgnoreCase);

            return emptyDatabase && emptySchema && emptyName && databaseNamesEqual;
        }
		internal override bool CheckOnPartialName(string partialName, bool isQuotedName)
		{
            return CheckOnPartialName(DbDescription.Name, partialName, true, isQuotedName);
		}
		internal override void LoadSubItems()
        {			
			// Looks up the connection data by this database's connection string and name and takes
			// its scripting data source; when that source has no scripting object, no children are
			// added.
			var dataSource = m_autocomplete.DatabaseConnectionManager.GetDatabaseConnectionData(m_autocomplete.ConnectionStringManager.GetConnectionString(DbDescription), DbDescription.Name).ScriptingHintDataSource;			
	        IScripting scripting = dataSource.Scripting;
	        if (scripting == null)
				return;

	        // Below version 90 the children are owner hints built from the scripting users; at 90
	        // and above they are schema hints built from the scripting schemas.
	        if (DbDescription.ServerVersion < 90)
	        {
		        foreach (SqlUser user in scripting.Users)
			        Childs.Add(new OwnerHint(scripting, user, DataSource, this));
	        }

	        else
	        {
		        foreach (Sql2005Schema schema in scripting.Schemas)
			        Childs.Add(new SchemaHint(scripting, schema, DataSource, this));
	        }
        }
    }
}

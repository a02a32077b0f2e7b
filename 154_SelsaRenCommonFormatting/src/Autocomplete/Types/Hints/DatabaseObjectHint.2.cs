namespace SelsaRen.Common.Formatting.Autocomplete.Types.Hints
{
    using SelsaRen.Common.Formatting.Autocomplete.Types.DataSources;
    using SelsaRen.Common.Scripting;

    /// <summary>
    /// A database object hint.
    /// </summary>
    internal class DatabaseObjectHint : ObjectHint
    {
        public DatabaseObjectHint(SqlObject @object,
            DbDescription dbDescription, HintDataSource hintDataSource, IHint parent)
            : base(@object, dbDescription,hintDataSource, parent)
        {
        }

        /// <summary>
        /// Checks whether the input name matches this hint.
        /// </summary>
        /// <param name="name">The input object.</param>
        /// <returns>
        /// True if the input name matches.
        /// </returns>
        internal override bool CheckOnObjectName(ObjectName name)
        {
            // Matches only when the typed object part is empty: the database part slot holds the
            // server and the schema part slot holds the database, as in "server.db." typed before
            // a name.
            return string.IsNullOrEmpty(name.Name) &&
                CheckServerName(name.DatabaseName, this.DbDescription.ServerName) &&
                CheckDatabaseName(name.SchemaName, this.DbDescription.Name);
        }
    }
}

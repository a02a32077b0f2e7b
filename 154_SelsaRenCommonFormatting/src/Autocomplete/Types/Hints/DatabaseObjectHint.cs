/*
 * Describes an object of another database as a hint; it differs from its base only in how a typed
 * qualified name is matched.
 */
using SelsaRen.Common.Formatting.Autocomplete.Helpers;
using SelsaRen.Common.Formatting.Autocomplete.Types.DataSources;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.Hints
{
    /// <summary>
    /// Represents hint for object belongs to another database.
    /// </summary>
    internal class DatabaseObjectHint : ObjectHint
    {
        public DatabaseObjectHint(SqlObject @object, DbDescription dbDescription, HintDataSource hintDataSource, IHint parent)
            : base(@object, dbDescription, hintDataSource, parent)
        {
        }
        /// <summary>
        /// Reads the typed name one level up: its database part is checked against the server, its
        /// schema part against the database, and its name part must be empty.
        /// </summary>
        internal override bool CheckOnObjectName(ObjectName inName)
        {
            return string.IsNullOrEmpty(inName.Name)
                   && CheckServerName(inName.DatabaseName, DbDescription.ServerName)
                   && CheckDatabaseName(inName.SchemaName, DbDescription.Name);
        }
    }
}

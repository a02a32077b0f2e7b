/*
 * Declares metadata lookups for formatting helpers: resolving a database description, getting
 * scripting for an object, database or linked server, loading an object's metadata, and listing
 * variables at a location.
 */
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Autocomplete.Types;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Formatting.SyntaxHighlighting;

namespace SelsaRen.Common.Formatting.Helpers
{
    internal interface IMetadataProvider
    {
        DbDescription GetDbDescription(DbDescription dbDescription, string database);

        Scripting.Scripting GetScripting(ObjectName objectName, DbDescription dbDescription);

        Scripting.Scripting GetScripting(DbDescription dbDescription, string databaseName);

        /// <summary>
        /// Unlike the two overloads above, this one also takes a server name.
        /// </summary>
        Scripting.Scripting GetLinkedServerScripting(string serverName, string databaseName, DbDescription dbDescription);

        void LoadObjectMetadata(SqlObject sqlObject, Scripting.Scripting scripting);

        List<Variable> GetVariables(Location location);
    }
}

/*
 * Fills in a missing database name on object names, using the name of the description set at
 * construction. Bare names that RefactorHelper recognizes are left as they are. FindObject
 * resolves nothing and returns null.
 */
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.Metadata
{
    internal class SelectMetadataHelper : MetadataHelper
    {
        internal SelectMetadataHelper(DbDescription description)
        {
            SetDbDescription(description);
        }

        /// <summary>
        /// Yields an empty string when no description is set, so names filled while Description is
        /// null get an empty database name rather than null.
        /// </summary>
        private string DatabaseName => Description == null ? string.Empty : Description.Name;

        public override ObjectItem FindObject(ObjectName objectName, SqlTypes types)
        {
            return null;
        }
        internal void InitializeObjectName(ObjectName name)
        {
            // A name with no schema, database or server part that RefactorHelper.IsSystemAggregate
            // accepts is left without a database name; any other name keeps a database name it
            // already has.
            if (string.IsNullOrEmpty(name.SchemaName) && string.IsNullOrEmpty(name.DatabaseName) && string.IsNullOrEmpty(name.ServerName) 
                    && RefactorHelper.IsSystemAggregate(name.Name))
                return;

            if (string.IsNullOrEmpty(name.DatabaseName))
                name.DatabaseName = DatabaseName;
        }

        internal void InitializeObjectNameWithCheck(ObjectName name)
        {
            // Adds a second exemption ahead of the one in InitializeObjectName, again only for
            // names with no schema, database or server part.
            if (string.IsNullOrEmpty(name.SchemaName) && string.IsNullOrEmpty(name.DatabaseName) && string.IsNullOrEmpty(name.ServerName) && RefactorHelper.IsDsAbbreviation(name.Name))
            {
                return;
            }

            InitializeObjectName(name);
        }
    }
}

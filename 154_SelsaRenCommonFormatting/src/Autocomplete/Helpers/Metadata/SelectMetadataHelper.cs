/*
 * Metadata helper tied to one database description that finds no objects but qualifies names with
 * that database. FindObject returns null whatever it is asked. InitializeObjectName fills an empty
 * database part from the description, and InitializeObjectNameWithCheck runs the same fill after
 * first sparing bare names that RefactorHelper.IsDsAbbreviation accepts.
 */
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Scripting;
using ObjectName = SelsaRen.Common.Formatting.Refactoring.Types.ObjectName;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.Metadata
{
    /// <summary>
    /// Selects metadata item
    /// </summary>
    internal class SelectMetadataHelper : MetadataHelper
    {
        internal SelectMetadataHelper(DbDescription description)
        {
            this.SetDbDescription(description);
        }

        private string DatabaseName
        {
            // The cast to object makes this a reference null check, skipping any == overload;
            // without a description the name is empty.
            get { return ((object)Description == null) ? string.Empty : Description.Name; }
        }

        public override ObjectItem FindObject(ObjectName objectName, SqlTypes types)
        {
            return null;
        }

        internal void InitializeObjectName(ObjectName name)
        {
            // A bare name, with schema, database and server all empty, that is a system aggregate
            // is left unqualified.
            if (string.IsNullOrEmpty(name.SchemaName)
                && string.IsNullOrEmpty(name.DatabaseName)
                && string.IsNullOrEmpty(name.ServerName)
                && RefactorHelper.IsSystemAggregate(name.Name))
                return;

            // An existing database part is kept; an empty one takes DatabaseName, which may itself
            // be empty.
            if (string.IsNullOrEmpty(name.DatabaseName))
                name.DatabaseName = this.DatabaseName;
        }
        internal void InitializeObjectNameWithCheck(ObjectName name)
        {
            if (string.IsNullOrEmpty(name.SchemaName)
                && string.IsNullOrEmpty(name.DatabaseName)
                && string.IsNullOrEmpty(name.ServerName)
                && RefactorHelper.IsDsAbbreviation(name.Name))
                return;
            InitializeObjectName(name);
        }
    }
}

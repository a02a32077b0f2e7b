/*
 * Builds a system-flagged table type entry for a table-valued user type, with type code "TT", the
 * given schema, no parent, and the store's current quoted-identifier and ANSI nulls settings.
 */
using SelsaRen.Common.ScriptMetadata.Helpers;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;

namespace SelsaRen.Common.ScriptMetadata.Internal.Objects
{
    /// <summary>
    /// Represents a table value user defined type as a system object
    /// </summary>
    internal class TableType : SqlObject
    {
        /// <summary>
        /// Table type object constructor
        /// </summary>
        public TableType(DataObjectsStore dataObjectsStore, string typeName, string typeSchema)
            : base(dataObjectsStore, SqlTypes.TableType)
        {
            this.object_type = "TT";
            // The name is generated from the type code, the given type name and the Id set by the
            // base constructor, rather than taken as given.
            this.Name = GeneratingHelper.GenerateSystemName(object_type, typeName, Id);
            this.SchemaName = typeSchema;
            this.IsPublished = false;
            this.IsSchemaPublished = false;
            this.IsSystemObject = true;
            this.ParentId = 0;
            this.IsQuotedIdentifiers = dataObjectsStore.IsQuotedIdentifiersOn;
            this.IsAnsiNulls = dataObjectsStore.IsAnsiNullsOn;
            this.IsTriggerDisabled = false;
        }
    }
}

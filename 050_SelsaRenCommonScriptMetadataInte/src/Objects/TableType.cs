/*
 * Builds a table type as a system object with type code "TT" and no parent. Its name comes from
 * GenerateSystemName, applied to the code, the given type name and Id, and it carries the store's
 * quoted identifier and ANSI nulls settings.
 */
namespace SelsaRen.Common.ScriptMetadata.Internal.Objects
{
    internal class TableType : SqlObject
    {
        public TableType(DataObjectsStore dataObjectsStore, string typeName, string typeSchema)
            : base(dataObjectsStore, Enums.SqlTypes.TableType)
        {
            object_type = "TT";
            Name = Helpers.GeneratingHelper.GenerateSystemName(object_type, typeName, Id);
            SchemaName = typeSchema;
            IsPublished = false;
            IsSchemaPublished = false;
            IsSystemObject = true;
            ParentId = 0;
            IsQuotedIdentifiers = dataObjectsStore.IsQuotedIdentifiersOn;
            IsAnsiNulls = dataObjectsStore.IsAnsiNullsOn;
            IsTriggerDisabled = false;
        }
    }
}

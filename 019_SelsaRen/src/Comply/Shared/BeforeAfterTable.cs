/*
 * A table entry that adds column definitions to SqlObjectName and always reports its object type
 * as Table.
 */
using SelsaRen.Comply.Shared;
using System;

namespace SelsaRen.Comply.Shared
{
    [Serializable]
    public class BeforeAfterTable : SqlObjectName
    {
        public BeforeAfterColumnDefinition[] ColumnDefinitions
        {
            get;
            set;
        }

        public override SqlObjectType ObjectType
        {
            get
            {
                return SqlObjectType.Table;
            }
            // Assignments are discarded, and the base key is built from the private type field
            // rather than this property.
            set
            {
            }
        }
    }
}

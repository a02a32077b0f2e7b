/*
 * A table entry with its column definitions. ObjectType reports Table whatever is assigned,
 * because its setter discards the value.
 */
using System;

namespace SelsaRen.Audit.Shared
{
    [Serializable]
    public class BeforeAfterTable : SqlObjectName
    {
        public BeforeAfterColumnDefinition[] ColumnDefinitions { get; set; }

        public override SqlObjectType ObjectType 
        { 
            get 
            { 
                return SqlObjectType.Table; 
            } 
            set {} 
        }
    }
}

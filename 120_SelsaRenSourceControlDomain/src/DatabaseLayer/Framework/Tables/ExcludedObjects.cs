/*
 * Row of the ExcludedObjects table, one object per type, schema and name for a database, with
 * DatabaseID marked as Id. It maps to the default schema.
 */
using SelsaRen.Common.Scripting;
using SelsaRen.Common.SC.Enums;
using System;

namespace SelsaRen.SourceControl.Domain.DatabaseLayer.Framework.Tables
{
    public class ExcludedObjects: FrameworkPoco, IPocoSqlObject {
        [Id] public int DatabaseID { get; set; }
        public string DatabaseUser { get; set; }
        public string ObjectName { get; set; }
        public string ObjectType { get; set; }
        public DateTime PostTime { get; set;  }
        public string SchemaName { get; set; }

    }
}

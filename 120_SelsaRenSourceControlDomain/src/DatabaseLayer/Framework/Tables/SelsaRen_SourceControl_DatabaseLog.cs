/*
 * Row of the dbo log table, recording an event on an object with its user, time, statement and
 * XML. The Schema attribute sends FrameworkPoco scripts to dbo instead of the default schema.
 * GetStatus treats every row of this type as a dedicated-model edit.
 */
using SelsaRen.Common.Scripting;
using SelsaRen.Common.SC.Enums;
using System;

namespace SelsaRen.SourceControl.Domain.DatabaseLayer.Framework.Tables
{
    [Schema("dbo")]
    public class SelsaRen_SourceControl_DatabaseLog: FrameworkPoco, IPocoSqlObject {
        public string DatabaseName { get; set; }
        public string DatabaseUser { get; set; }
        public string Event { get; set; }
        public string NewObjectName { get; set; }
        [Id]
        public int ObjectID { get; set; }
        public string ObjectName { get; set; }
        public string ObjectType { get; set; }
        public string ParentObjectName { get; set; }
        public string ParentObjectType { get; set; }
        public DateTime PostTime { get; set;  }
        public string SchemaName { get; set; }
        public string TSQL { get; set; }
        public string XmlEvent { get; set; }

    }
}

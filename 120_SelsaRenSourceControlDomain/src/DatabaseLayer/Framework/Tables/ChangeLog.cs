/*
 * Row shape of the ChangeLog table, carrying the same event columns as the dbo log row apart from
 * ObjectID. It has no Schema attribute, so FrameworkPoco scripts address it under the
 * SelsaRen_SourceControl schema.
 */
using SelsaRen.Common.Scripting;
using SelsaRen.Common.SC.Enums;
using System;

namespace SelsaRen.SourceControl.Domain.DatabaseLayer.Framework.Tables
{
    public class ChangeLog : FrameworkPoco, IPocoSqlObject {
        public int DatabaseName { get; set; }
        public string DatabaseUser { get; set; }
        public string Event { get; set; }
        public string NewObjectName { get; set; }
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

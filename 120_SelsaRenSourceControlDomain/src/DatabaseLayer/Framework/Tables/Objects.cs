/*
 * Row of the Objects table holding one object's shared state for a database: edited, checked-out,
 * locked and dropped flags, plus the holding user. DatabaseUser starts empty rather than null, and
 * the debugger shows a row as schema.type.name.
 */
using SelsaRen.Common.SC.Enums;
using Dapper;
using System.Diagnostics;

namespace SelsaRen.SourceControl.Domain.DatabaseLayer.Framework.Tables
{
    [DebuggerDisplay("{SchemaName}.{ObjectType.ToString()}.{ObjectName}")]
    public class Objects : FrameworkPoco, IPocoSqlObject {
        [Id]
        public int DatabaseID { get; set; }
        public bool IsCheckedOut { get; set; }
        public bool IsDropped { get; set; }
        public bool IsEdited { get; set; }
        public bool IsLocked { get; set; }
        public string ObjectName { get; set; }
        public string ObjectType { get; set; }
        public string SchemaName { get; set; }
        public string DatabaseUser { get; set; } = string.Empty;
    }
}

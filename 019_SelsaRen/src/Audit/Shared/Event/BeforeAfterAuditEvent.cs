using System;
using System.Linq;
using SelsaRen.Audit.Shared.Packages;

namespace SelsaRen.Audit.Shared.Event
{
    /// <summary>
    /// A data change caught by the before/after triggers: the audit event of the statement with
    /// the changed rows of its table.
    /// </summary>
    [Serializable]
    public class BeforeAfterAuditEvent : AuditEvent
    {
        public string TableName { get; set; }

        public BeforeAfterRow[] Rows { get; set; }

        public override string ObjectName
        {
            get { return TableName; }
            set { TableName = value; }
        }

        public override SqlObjectType ObjectType
        {
            get { return SqlObjectType.Table; }
            set { }
        }

        public override string ToString()
        {
            return string.Format("{0} {1} {2} rows ({3})", TableName, Operation, Rows == null ? 0 : Rows.Length,
                Rows == null ? string.Empty : string.Join(",", Rows.Select(r => r.ToString())));
        }
    }

    /// <summary>
    /// One changed row: the before and after value of each of its columns.
    /// </summary>
    [Serializable]
    public class BeforeAfterRow
    {
        public Guid Id { get; set; }

        public BeforeAfterValue[] Values { get; set; }

        public override string ToString()
        {
            return string.Format("{0} {1}", Id, Values == null ? string.Empty : string.Join(",", Values.Select(v => v.ToString())));
        }
    }

    /// <summary>
    /// The value of one column before and after the change.
    /// </summary>
    [Serializable]
    public class BeforeAfterValue
    {
        public string Column { get; set; }

        public object BeforeValue { get; set; }

        public object Value { get; set; }

        public override string ToString()
        {
            return string.Format("{0}:{1}({2})", Column, Value, BeforeValue);
        }
    }
}

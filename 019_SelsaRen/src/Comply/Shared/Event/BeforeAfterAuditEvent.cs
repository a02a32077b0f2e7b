/*
 * Extends AuditEvent for table-level changes that carry before and after values for each row.
 * TableName also answers the inherited ObjectName, and ObjectType is fixed to Table. Clone builds
 * a new event by copying the listed inherited properties and cloning every row. Each row clone in
 * turn rebuilds its values from their string forms.
 */
using System;
using System.Linq;
using SelsaRen.Comply.Shared.Helpers;
using SelsaRen.Comply.Shared.Packages;

namespace SelsaRen.Comply.Shared.Event
{
    [Serializable]
    public class BeforeAfterAuditEvent : AuditEvent
    {
        /// <summary>
        /// Gets/Sets target table name
        /// </summary>
        public string TableName { get; set; }

        /// <summary>
        /// Gets/Sets affected rows
        /// </summary>
        public BeforeAfterRow[] Rows { get; set; }

        public override string ToString()
        {
            // The text is the table, the operation, the row count, then each row's text in
            // parentheses; for table Orders with two rows this gives "Orders <operation> 2 rows
            // (<row1>,<row2>)".
            return "{0} {1} {2} rows ({3})".With(TableName, Operation, Rows.Count(),
                                                 String.Join(",", Rows.Select(r => r.ToString())));
        }

        /// <summary>
        /// Clones this event
        /// </summary>
        /// <returns>A cloned instance of the <see cref="BeforeAfterAuditEvent"/></returns>
        public BeforeAfterAuditEvent Clone()
        {
            var result = new BeforeAfterAuditEvent();
            try
            {
                // Only the properties assigned below reach the copy; the access list, end time and
                // lookup cache are left unset on it.
                result.ApplicationName = ApplicationName;
                result.ClientHostName = ClientHostName;
                result.ClientProcessId = ClientProcessId;
                result.DatabaseId = DatabaseId;
                result.DatabaseName = DatabaseName;
                result.Duration = Duration;
                result.Error = Error;
                result.Id = Id;
                result.LoginName = LoginName;
                result.ObjectId = ObjectId;
                result.Operation = Operation;
                result.SchemaName = SchemaName;
                result.ServerName = ServerName;
                result.StartTime = StartTime;
                result.Success = Success;
                result.TextData = TextData;
                result.TraceObjectType = TraceObjectType;
                result.TransactionId = TransactionId;
                result.TableName = TableName;

                // A new array of the same length receives a clone of each row, so changing rows or
                // values on the copy leaves the source's arrays untouched.
                result.Rows = new BeforeAfterRow[Rows.Length];
                for (int i = 0; i < Rows.Length; i++)
                {
                    result.Rows[i] = Rows[i].Clone();
                }
            }
            catch (Exception)
            { }
            return result;
        }
        public override string ObjectName
        {
            get
            {
                // ObjectName is an alias for TableName, so base-class code that reads the virtual
                // ObjectName, such as FullName, sees the table name.
                return TableName;
            }
            set
            {
                TableName = value;
            }
        }
        /// <summary>
        /// The type is fixed to Table, and any assignment throws, so code that copies ObjectType
        /// generically must skip this class.
        /// </summary>
        public override SqlObjectType ObjectType { get { return SqlObjectType.Table; } set { throw new NotImplementedException("ObjectType on BeforeAfterAuditEvent cannot be changed, it is always SqlObjectType.Table"); } }
    }

    [Serializable]
    public class BeforeAfterRow
    {
        /// <summary>
        /// Gets/Sets row Id
        /// </summary>
        public Guid Id { get; set; }
        /// <summary>
        /// Gets/Sets values each of changed column
        /// </summary>
        public BeforeAfterValue[] Values { get; set; }
        /// <summary>
        /// Returns a string representation of this row
        /// </summary>
        /// <returns>String representation of this row</returns>
        public override string ToString()
        {
            // The row text is the Id followed by the comma-joined value texts, for example "<guid>
            // a,b" for two values.
            return "{0} {1}".With(Id, string.Join(",", Values.Select(v => v.ToString())));
        }

        public BeforeAfterRow Clone()
        {
            var result = new BeforeAfterRow
            {
                Id = Id,
                Values = new BeforeAfterValue[Values.Length]
            };
            for (int j = 0; j < Values.Length; j++)
            {
                // Each value is rebuilt from the source's BeforeValueString and AfterValueString
                // instead of sharing the source instance.
                result.Values[j] = new BeforeAfterValue
                {
                    Column = Values[j].Column,
                    BeforeValue = Values[j].BeforeValueString,
                    Value = Values[j].AfterValueString
                };
            }
            return result;
        }
    }
}

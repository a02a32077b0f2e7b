/*
 * Two enums: one names the columns an audit report can show, the other the kinds of value a column
 * holds. Apart from the explicit ObjectName value, their integers follow declaration order from
 * zero.
 */
using System;
using System.Data.SqlClient;

namespace SelsaRen.Audit.Reports.Shared
{
    /// <summary>
    /// Column types
    /// </summary>
    public enum ColumnType
    {
        ServerName,
        StartTime,
        Duration,
        ApplicationName,
        ClientHostName,
        LoginName,
        DatabaseName,
        DatabaseId,
        Success,
        SchemaName,
        ObjectId,
        /// <summary>
        /// The explicit 11 equals the implicit number, since ServerName is 0 and ObjectId is 10, so
        /// later members run from TransactionId at 12 to EventSource at 18; adding a member above
        /// this line would give ObjectId the value 11 as well.
        /// </summary>
        ObjectName = 11,
        TransactionId,
        TextData,
        Operation,
        AccessedObjectsList,
        RowNumber,
        EventType,
        EventSource
    }

    /// <summary>
    /// Value type
    /// </summary>
    public enum ValueTypes
    {
        String,
        DateTime,
        Integer,
        Enum,
        AccessedObjectsList,
        Bit
    }
}

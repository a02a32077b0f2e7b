/*
 * Names nineteen column kinds, with implicit values from 0 (ServerName) to 18 (EventSource).
 * Inserting a member shifts every later value.
 */
namespace SelsaRen.Comply.Reports.Shared.Columns
{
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
        ObjectName,
        TransactionId,
        TextData,
        Operation,
        AccessedObjectsList,
        RowNumber,
        EventType,
        EventSource
    }
}

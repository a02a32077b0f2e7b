/*
 * Twenty-one column kinds numbered 0 through 20; member order, not name, fixes each integer value.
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
        IsInternalEvent,
        EventSource,
        PartionedTableSwoRegularTablesActivity
	}
}

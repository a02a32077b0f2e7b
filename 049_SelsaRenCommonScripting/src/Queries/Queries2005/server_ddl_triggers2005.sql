SELECT t1.[object_id] AS [trigger_id],
	t1.[is_disabled],
	m.[definition] AS [definition],
	e.[type] AS [event_type],
	e.[is_first] AS [is_first],
	e.[is_last] AS [is_last]
FROM sys.server_triggers AS t1
INNER JOIN sys.server_sql_modules AS m ON m.[object_id] = t1.[object_id]
INNER JOIN sys.server_trigger_events AS e ON e.[object_id] = t1.[object_id]

SELECT t1.[object_id] AS [trigger_id],
	t1.[name] AS [trigger_name],
	t1.[is_disabled],
	t1.[type] AS [trigger_type],
	m.[definition] AS [definition],
	m.[uses_ansi_nulls] AS [is_ansi_nulls_on],
	m.[uses_quoted_identifier] AS [is_quoted_identifiers_on],
	t1.[is_ms_shipped] AS [is_system_object]
FROM sys.triggers AS t1
LEFT JOIN sys.sql_modules AS m ON m.[object_id] = t1.[object_id]
WHERE t1.[parent_class] = 0

SELECT t1.[object_id] AS [id_of_object],
	CAST(ISNULL(OBJECTPROPERTY(t1.[object_id], 'ExecIsAnsiNullsOn'), 0) AS int) AS [is_ansi_nulls_on],
	CAST(ISNULL(OBJECTPROPERTY(t1.[object_id], 'ExecIsQuotedIdentOn'), 0) AS int) AS [is_quoted_identifiers_on],
	t1.[is_published],
	t1.[is_schema_published],
	ISNULL(t1.[principal_id], s.[principal_id]) AS [principal_id],
	t1.[create_date],
	t1.[parent_object_id] AS [parent_id],
	CAST(ISNULL(OBJECTPROPERTY(t1.[object_id], 'ExecIsTriggerDisabled'), 0) AS int) AS [is_trigger_disabled],
	OBJECT_NAME(t1.[parent_object_id]) AS [parent_name],
	USER_NAME(ISNULL(t1.[principal_id], s.[principal_id])) AS [principal_name]
FROM sys.objects AS t1
INNER JOIN sys.schemas AS s ON s.[schema_id] = t1.[schema_id]
WHERE t1.[is_ms_shipped] = 0

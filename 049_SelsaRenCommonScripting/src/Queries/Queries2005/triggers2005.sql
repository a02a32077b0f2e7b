SELECT t1.[object_id] AS [trigger_id],
	t1.[parent_id],
	CAST(OBJECTPROPERTY(t1.[object_id], 'ExecIsInsertTrigger') AS int) AS [is_insert_trigger],
	CAST(OBJECTPROPERTY(t1.[object_id], 'ExecIsUpdateTrigger') AS int) AS [is_update_trigger],
	CAST(OBJECTPROPERTY(t1.[object_id], 'ExecIsDeleteTrigger') AS int) AS [is_delete_trigger],
	CAST(t1.[is_disabled] AS int) AS [is_disabled],
	t1.[is_instead_of_trigger],
	QUOTENAME(OBJECT_SCHEMA_NAME(t1.[parent_id])) + N'.' + QUOTENAME(OBJECT_NAME(t1.[parent_id])) AS [parent_qualified_name],
	CAST(OBJECTPROPERTY(t1.[object_id], 'ExecIsFirstDeleteTrigger') AS int) AS [is_first_delete],
	CAST(OBJECTPROPERTY(t1.[object_id], 'ExecIsFirstInsertTrigger') AS int) AS [is_first_insert],
	CAST(OBJECTPROPERTY(t1.[object_id], 'ExecIsFirstUpdateTrigger') AS int) AS [is_first_update],
	CAST(OBJECTPROPERTY(t1.[object_id], 'ExecIsLastDeleteTrigger') AS int) AS [is_last_delete],
	CAST(OBJECTPROPERTY(t1.[object_id], 'ExecIsLastInsertTrigger') AS int) AS [is_last_insert],
	CAST(OBJECTPROPERTY(t1.[object_id], 'ExecIsLastUpdateTrigger') AS int) AS [is_last_update],
	t1.[is_not_for_replication]
FROM sys.triggers AS t1
INNER JOIN sys.objects AS o ON o.[object_id] = t1.[object_id] AND o.[is_ms_shipped] = 0 AND t1.[parent_class] = 1

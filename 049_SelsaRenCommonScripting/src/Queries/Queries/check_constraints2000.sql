SELECT t1.[id] AS [check_constraint_id],
	t1.[name] AS [check_constraint_name],
	t1.[parent_obj] AS [parent_table_id],
	CAST(t1.[info] AS smallint) AS [parent_column_id],
	cm.[text] AS [definition],
	OBJECTPROPERTY(t1.[id], 'CnstIsDisabled') AS [is_disabled],
	OBJECTPROPERTY(t1.[id], 'CnstIsNotRepl') AS [is_not_for_replication],
	ISNULL(OBJECTPROPERTY(t1.[id], 'CnstIsNotTrusted'), 0) AS [is_not_trusted]
FROM dbo.sysobjects AS t1
INNER JOIN dbo.syscomments AS cm ON cm.[id] = t1.[id]
WHERE t1.[xtype] = 'C'

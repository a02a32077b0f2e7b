SELECT t1.[id] AS [default_constraint_id],
	t1.[name] AS [default_constraint_name],
	t1.[parent_obj] AS [parent_table_id],
	CAST(t1.[info] AS smallint) AS [parent_column_id],
	cm.[text] AS [definition]
FROM dbo.sysobjects AS t1
INNER JOIN dbo.syscomments AS cm ON cm.[id] = t1.[id]
WHERE t1.[xtype] = 'D' AND t1.[parent_obj] <> 0

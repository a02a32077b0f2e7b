SELECT t1.[object_id] AS [check_constraint_id],
	t1.[name] AS [check_constraint_name],
	t1.[parent_object_id] AS [parent_table_id],
	t1.[parent_column_id] AS [parent_column_id],
	t1.[definition],
	t1.[is_disabled],
	t1.[is_not_for_replication],
	t1.[is_not_trusted],
	t1.[uses_database_collation],
	t1.[is_system_named]
FROM sys.check_constraints AS t1

SELECT t1.[object_id] AS [default_constraint_id],
	t1.[name] AS [default_constraint_name],
	t1.[parent_object_id] AS [parent_table_id],
	t1.[parent_column_id] AS [parent_column_id],
	t1.[definition],
	t1.[is_system_named]
FROM sys.default_constraints AS t1

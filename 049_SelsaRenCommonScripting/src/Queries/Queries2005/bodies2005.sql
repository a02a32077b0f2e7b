SELECT t1.[object_id] AS [id_of_object],
	CASE WHEN t1.[definition] IS NULL THEN 1 ELSE 0 END AS [is_encrypted],
	t1.[definition],
	t1.[uses_ansi_nulls],
	t1.[uses_quoted_identifier],
	t1.[is_schema_bound],
	t1.[uses_database_collation],
	t1.[is_recompiled],
	t1.[null_on_null_input],
	t1.[execute_as_principal_id]
FROM sys.sql_modules AS t1

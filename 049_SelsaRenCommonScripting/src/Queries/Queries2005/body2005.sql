SELECT t1.[object_id] AS [id_of_object],
	CASE WHEN t1.[definition] IS NULL THEN 1 ELSE 0 END AS [is_encrypted],
	t1.[definition]
FROM sys.sql_modules AS t1

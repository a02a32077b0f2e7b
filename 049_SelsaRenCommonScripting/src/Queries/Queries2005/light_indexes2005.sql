SELECT t1.[object_id] AS [parent_table_id],
	t1.[index_id],
	t1.[name] AS [index_name],
	t1.[type] AS [index_type],
	t1.[is_primary_key],
	t1.[is_unique_constraint]
FROM sys.indexes AS t1
INNER JOIN sys.objects AS o ON o.[object_id] = t1.[object_id] AND o.[is_ms_shipped] = 0
WHERE t1.[type] in (1, 2)

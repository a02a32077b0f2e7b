SELECT t2.[object_id] AS [parent_table_id],
	t2.[index_id] AS [index_id],
	t2.[column_id] AS [column_id],
	t2.[key_ordinal] AS [key_ordinal],
	t2.[is_descending_key] AS [is_descending_key],
	t2.[partition_ordinal] AS [partition_ordinal],
	t2.[is_included_column] AS [is_included_column],
	t2.[index_column_id] AS [index_column_id]
FROM sys.index_columns AS t2
INNER JOIN sys.indexes AS t1 ON t1.[object_id] = t2.[object_id] AND t1.[index_id] = t2.[index_id]
INNER JOIN sys.objects AS o ON o.[object_id] = t1.[object_id] AND o.[is_ms_shipped] = 0
WHERE t1.[type] between 1 and 2 AND t2.[object_id] = {0}

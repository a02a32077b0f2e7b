SELECT t1.[object_id] AS [object_id],
	t1.[index_id],
	t1.[column_id],
	t1.[partition_ordinal]
FROM sys.index_columns AS t1
WHERE t1.[partition_ordinal] > 0

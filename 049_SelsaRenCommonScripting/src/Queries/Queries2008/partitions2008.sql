SELECT CAST(ROW_NUMBER() OVER (ORDER BY t1.[partition_id]) AS int) AS [partition_id],
	t1.[object_id],
	t1.[index_id],
	t1.[partition_number],
	t1.[data_compression_desc]
FROM sys.partitions AS t1
INNER JOIN sys.objects AS o ON o.[object_id] = t1.[object_id] AND o.[is_ms_shipped] = 0

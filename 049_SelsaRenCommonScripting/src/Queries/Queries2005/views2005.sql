SELECT t1.[object_id] AS [object_id],
	i.[data_space_id] AS [data_space_id],
	(SELECT CAST(SUM(p.[rows]) AS bigint) FROM sys.partitions AS p WHERE p.[object_id] = t1.[object_id] AND p.[index_id] < 2) AS [row_count]
FROM sys.views AS t1
INNER JOIN sys.indexes AS i ON i.[object_id] = t1.[object_id] AND i.[index_id] = 1

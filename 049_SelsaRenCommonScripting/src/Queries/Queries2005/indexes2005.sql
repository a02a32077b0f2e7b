SELECT t1.[object_id] AS [parent_table_id],
	t1.[index_id],
	t1.[name] AS [index_name],
	t1.[is_unique],
	t1.[type] AS [index_type],
	t1.[fill_factor],
	t1.[is_padded],
	t1.[ignore_dup_key],
	ISNULL(st.[no_recompute], 0) AS [no_recompute],
	t1.[allow_row_locks],
	t1.[allow_page_locks],
	t1.[data_space_id],
	t1.[is_disabled],
	t1.[is_primary_key],
	CASE WHEN t1.[type] = 1 THEN 1 ELSE 0 END AS [is_clustered],
	t1.[is_unique_constraint],
	ds.[name] AS [data_space_name]
FROM sys.indexes AS t1
INNER JOIN sys.objects AS o ON o.[object_id] = t1.[object_id] AND o.[is_ms_shipped] = 0
LEFT JOIN sys.stats AS st ON st.[object_id] = t1.[object_id] AND st.[stats_id] = t1.[index_id]
LEFT JOIN sys.data_spaces AS ds ON ds.[data_space_id] = t1.[data_space_id]
WHERE t1.[type] between 1 and 2

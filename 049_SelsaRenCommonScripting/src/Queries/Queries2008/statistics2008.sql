SELECT t1.[object_id] AS [id_of_object],
	o.[name] AS [name_of_object],
	t1.[name] AS [statistics_name],
	t1.[stats_id] AS [statistics_id],
	c.[name] AS [column_name],
	sc.[stats_column_id] AS [column_ordinal],
	t1.[no_recompute],
	t1.[filter_definition] AS [filter]
FROM sys.stats AS t1
INNER JOIN sys.objects AS o ON o.[object_id] = t1.[object_id]
INNER JOIN sys.stats_columns AS sc ON sc.[object_id] = t1.[object_id] AND sc.[stats_id] = t1.[stats_id]
INNER JOIN sys.columns AS c ON c.[object_id] = sc.[object_id] AND c.[column_id] = sc.[column_id]
WHERE o.[is_ms_shipped] = 0 AND t1.[auto_created] = 0 AND t1.[user_created] = 1

SELECT t1.[object_id] AS [id_of_object],
	o.[name] AS [name_of_object],
	t1.[name] AS [statistics_name],
	t1.[stats_id] AS [statistics_id]
FROM sys.stats AS t1
INNER JOIN sys.objects AS o ON o.[object_id] = t1.[object_id]
WHERE o.[is_ms_shipped] = 0 AND t1.[auto_created] = 0 AND t1.[user_created] = 1

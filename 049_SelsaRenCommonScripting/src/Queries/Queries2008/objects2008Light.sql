SELECT t1.[object_id] AS [id_of_object],
	t1.[name] AS [name_of_object],
	t1.[schema_id],
	s.[name] AS [schema_name],
	t1.[type] AS [object_type],
	t1.[create_date]
FROM sys.objects AS t1
INNER JOIN sys.schemas AS s ON s.[schema_id] = t1.[schema_id]
WHERE t1.[type] IN ('U', 'V', 'P', 'FN', 'IF', 'TF', 'SN', 'TT') AND t1.[is_ms_shipped] = 0

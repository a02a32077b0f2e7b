SELECT t1.[object_id] AS [id_of_object],
	t1.[name] AS [name_of_object],
	t1.[schema_id],
	s.[name] AS [schema_name],
	t1.[type] AS [object_type],
	CAST(t1.[is_ms_shipped] AS int) AS [is_system_object]
FROM sys.objects AS t1
INNER JOIN sys.schemas AS s ON s.[schema_id] = t1.[schema_id]
WHERE (t1.[type] IN ('U', 'V', 'P', 'PC', 'RF', 'FN', 'IF', 'TF', 'FS', 'FT', 'AF', 'TR', 'TA', 'R', 'SN', 'SQ', 'TT', 'X') OR (t1.[type] = 'D' AND t1.[parent_object_id] = 0)) AND t1.[is_ms_shipped] = 0

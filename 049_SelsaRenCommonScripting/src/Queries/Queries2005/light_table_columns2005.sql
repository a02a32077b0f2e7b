SELECT t1.[object_id] AS [table_id],
	t1.[column_id],
	t1.[name] AS [column_name],
	t1.[user_type_id],
	TYPE_NAME(t1.[user_type_id]) AS [user_type_name],
	t1.[system_type_id] AS [native_type_id],
	TYPE_NAME(t1.[system_type_id]) AS [native_type_name],
	t1.[precision] AS [column_precision],
	t1.[scale] AS [column_scale],
	t1.[max_length],
	t1.[is_identity],
	t1.[is_computed]
FROM sys.columns AS t1
INNER JOIN sys.objects AS o ON o.[object_id] = t1.[object_id] AND o.[type] IN ('U', 'TT', 'V')

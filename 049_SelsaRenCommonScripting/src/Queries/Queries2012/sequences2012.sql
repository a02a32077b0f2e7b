SELECT t1.[object_id],
	t1.[start_value],
	t1.[increment],
	t1.[minimum_value],
	t1.[maximum_value],
	t1.[is_cycling],
	t1.[is_cached],
	t1.[cache_size],
	t1.[system_type_id],
	t1.[user_type_id],
	t1.[precision],
	t1.[scale],
	t1.[current_value],
	t1.[is_exhausted],
	TYPE_NAME(t1.[system_type_id]) AS [native_type_name],
	SCHEMA_NAME(ty.[schema_id]) AS [user_type_schema_name],
	ty.[name] AS [user_type_name]
FROM sys.sequences AS t1
INNER JOIN sys.types AS ty ON ty.[user_type_id] = t1.[user_type_id]

SELECT t1.[object_id] AS [parent_id],
	t1.[parameter_id],
	t1.[name] AS [parameter_name],
	t1.[system_type_id],
	t1.[precision] AS [parameter_precision],
	t1.[scale] AS [parameter_scale],
	t1.[user_type_id],
	t1.[max_length],
	t1.[is_output],
	t1.[is_readonly]
FROM sys.parameters AS t1

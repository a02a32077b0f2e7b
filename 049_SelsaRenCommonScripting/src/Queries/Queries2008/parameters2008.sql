SELECT t1.[object_id] AS [parent_id],
	t1.[parameter_id],
	t1.[name] AS [parameter_name],
	t1.[system_type_id],
	t1.[precision] AS [parameter_precision],
	t1.[scale] AS [parameter_scale],
	t1.[user_type_id],
	t1.[max_length],
	t1.[is_xml_document],
	t1.[xml_collection_id],
	t1.[is_output],
	t1.[is_readonly],
	TYPE_NAME(t1.[system_type_id]) AS [native_type_name],
	SCHEMA_NAME(ty.[schema_id]) AS [type_schema_name],
	ty.[name] AS [type_name]
FROM sys.parameters AS t1
INNER JOIN sys.types AS ty ON ty.[user_type_id] = t1.[user_type_id]

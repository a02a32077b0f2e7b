SELECT t1.[user_type_id] AS [type_id],
	t1.[name] AS [type_name],
	t1.[is_user_defined],
	t1.[precision],
	t1.[scale],
	t1.[is_nullable],
	t1.[system_type_id] AS [native_type_id],
	TYPE_NAME(t1.[system_type_id]) AS [native_type_name],
	t1.[default_object_id] AS [bound_default_id],
	OBJECT_NAME(t1.[default_object_id]) AS [bound_default_name],
	OBJECT_SCHEMA_NAME(t1.[default_object_id]) AS [bound_default_owner_name],
	t1.[rule_object_id] AS [bound_rule_id],
	OBJECT_NAME(t1.[rule_object_id]) AS [bound_rule_name],
	OBJECT_SCHEMA_NAME(t1.[rule_object_id]) AS [bound_rule_owner_name],
	t1.[max_length],
	t1.[collation_name],
	t1.[is_assembly_type],
	at.[assembly_class] AS [assembly_class],
	at.[assembly_id] AS [assembly_id],
	t1.[schema_id],
	ISNULL(t1.[principal_id], s.[principal_id]) AS [principal_id],
	a.[name] AS [assembly_name],
	t1.[is_table_type],
	tt.[type_table_object_id] AS [type_object_id],
	s.[name] AS [schema_name],
	USER_NAME(ISNULL(t1.[principal_id], s.[principal_id])) AS [principal_name]
FROM sys.types AS t1
INNER JOIN sys.schemas AS s ON s.[schema_id] = t1.[schema_id]
LEFT JOIN sys.assembly_types AS at ON at.[user_type_id] = t1.[user_type_id]
LEFT JOIN sys.assemblies AS a ON a.[assembly_id] = at.[assembly_id]
LEFT JOIN sys.table_types AS tt ON tt.[user_type_id] = t1.[user_type_id]

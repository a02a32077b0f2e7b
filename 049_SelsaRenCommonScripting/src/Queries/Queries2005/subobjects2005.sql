SELECT t1.[id] AS [subobject_id],
	t1.[name] AS [subobject_name],
	t1.[xtype] AS [subobject_type],
	t1.[parent_obj] AS [parent_id],
	OBJECT_NAME(t1.[parent_obj]) AS [parent_name],
	OBJECT_SCHEMA_NAME(t1.[parent_obj]) AS [parent_schema_name]
FROM sys.sysobjects AS t1
WHERE t1.[parent_obj] <> 0 AND t1.[xtype] IN ('C', 'D', 'F', 'PK', 'UQ', 'TR', 'TA') AND OBJECTPROPERTY(t1.[parent_obj], 'IsMSShipped') = 0

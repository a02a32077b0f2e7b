SELECT t1.[object_id],
	t1.[name],
	t1.[schema_id],
	ISNULL(t1.[principal_id], s.[principal_id]) AS [principal_id],
	t1.[max_readers],
	t1.[activation_procedure],
	t1.[execute_as_principal_id],
	t1.[is_activation_enabled],
	t1.[is_receive_enabled],
	t1.[is_enqueue_enabled],
	t1.[is_retention_enabled],
	t1.[create_date],
	i.[data_space_id] AS [data_space_id],
	t1.[is_ms_shipped] AS [is_system_object],
	t1.[is_poison_message_handling_enabled],
	s.[name] AS [schema_name],
	USER_NAME(ISNULL(t1.[principal_id], s.[principal_id])) AS [principal_name],
	USER_NAME(t1.[execute_as_principal_id]) AS [execute_as_principal_name],
	ds.[name] AS [data_space_name]
FROM sys.service_queues AS t1
INNER JOIN sys.schemas AS s ON s.[schema_id] = t1.[schema_id]
LEFT JOIN sys.internal_tables AS it ON it.[parent_object_id] = t1.[object_id] AND it.[internal_type] = 201
LEFT JOIN sys.indexes AS i ON i.[object_id] = it.[object_id] AND i.[index_id] = 1
LEFT JOIN sys.data_spaces AS ds ON ds.[data_space_id] = i.[data_space_id]

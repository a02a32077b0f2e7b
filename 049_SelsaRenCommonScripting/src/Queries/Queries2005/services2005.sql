SELECT t1.[service_id],
	t1.[name] AS [service_name],
	t1.[principal_id],
	t1.[service_queue_id],
	USER_NAME(t1.[principal_id]) AS [principal_name],
	OBJECT_SCHEMA_NAME(t1.[service_queue_id]) AS [service_queue_schema_name],
	OBJECT_NAME(t1.[service_queue_id]) AS [service_queue_name]
FROM sys.services AS t1

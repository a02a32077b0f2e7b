SELECT t1.[object_id] AS [notification_id],
	t1.[name] AS [notification_name],
	t1.[parent_class],
	t1.[parent_id],
	t1.[service_name],
	t1.[broker_instance],
	t1.[principal_id],
	t1.[create_date],
	0 AS [is_fan_in],
	CASE WHEN t1.[parent_class] = 1 THEN OBJECT_SCHEMA_NAME(t1.[parent_id]) END AS [parent_schema_name],
	CASE WHEN t1.[parent_class] = 1 THEN OBJECT_NAME(t1.[parent_id]) END AS [parent_name],
	USER_NAME(t1.[principal_id]) AS [principal_name]
FROM sys.event_notifications AS t1

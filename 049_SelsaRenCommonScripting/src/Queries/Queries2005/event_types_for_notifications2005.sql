SELECT t1.[object_id] AS [event_notification_id],
	t1.[type] AS [event_type],
	t1.[type_desc] AS [event_type_name]
FROM sys.events AS t1
WHERE t1.[object_id] > 0

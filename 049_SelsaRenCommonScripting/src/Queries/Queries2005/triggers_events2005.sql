SELECT t1.[object_id] AS [trigger_id],
	t1.[type] AS [event_type],
	t1.[type_desc] AS [event_description],
	t1.[is_first],
	t1.[is_last]
FROM sys.trigger_events AS t1

SELECT t1.[property_list_id] AS [id],
	t1.[name],
	t1.[create_date],
	t1.[principal_id],
	USER_NAME(t1.[principal_id]) AS [principal_name]
FROM sys.registered_search_property_lists AS t1

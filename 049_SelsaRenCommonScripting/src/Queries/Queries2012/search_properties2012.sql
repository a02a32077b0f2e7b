SELECT t1.[property_list_id] AS [parent_id],
	t1.[property_id] AS [id],
	t1.[property_name] AS [name],
	t1.[property_set_guid] AS [guid],
	t1.[property_int_id] AS [int_id],
	t1.[property_description] AS [description]
FROM sys.registered_search_properties AS t1

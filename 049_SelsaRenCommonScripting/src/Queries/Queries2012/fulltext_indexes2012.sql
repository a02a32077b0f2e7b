SELECT t1.[object_id] AS [table_id],
	t1.[unique_index_id],
	t1.[fulltext_catalog_id],
	t1.[is_enabled],
	t1.[change_tracking_state_desc] AS [change_tracking_state],
	t1.[crawl_type_desc] AS [crawl_type],
	t1.[data_space_id] AS [filegroup_id],
	t1.[stoplist_id],
	t1.[property_list_id],
	c.[name] AS [fulltext_catalog_name],
	FILEGROUP_NAME(t1.[data_space_id]) AS [filegroup_name],
	sl.[name] AS [stoplist_name],
	pl.[name] AS [property_list_name]
FROM sys.fulltext_indexes AS t1
INNER JOIN sys.fulltext_catalogs AS c ON c.[fulltext_catalog_id] = t1.[fulltext_catalog_id]
LEFT JOIN sys.fulltext_stoplists AS sl ON sl.[stoplist_id] = t1.[stoplist_id]
LEFT JOIN sys.registered_search_property_lists AS pl ON pl.[property_list_id] = t1.[property_list_id]

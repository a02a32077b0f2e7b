SELECT t1.[object_id] AS [table_id],
	t1.[unique_index_id],
	t1.[fulltext_catalog_id],
	t1.[is_enabled],
	t1.[change_tracking_state_desc] AS [change_tracking_state],
	t1.[crawl_type_desc] AS [crawl_type],
	c.[name] AS [fulltext_catalog_name]
FROM sys.fulltext_indexes AS t1
INNER JOIN sys.fulltext_catalogs AS c ON c.[fulltext_catalog_id] = t1.[fulltext_catalog_id]

SELECT t1.[ftcatid] AS [fulltext_catalog_id],
	t1.[name] AS [fulltext_catalog_name],
	t1.[path] AS [fulltext_catalog_path],
	t1.[status] AS [fulltext_catalog_status]
FROM dbo.sysfulltextcatalogs AS t1
